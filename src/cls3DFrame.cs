/*
 * Draws a wireframe cube spanning -1 to 1 on each axis with immediate-mode OpenGL. Each face is
 * drawn as a colored line loop of its four corners. Before drawing, it resets the current matrix,
 * moves the cube 4 units along -Z, and applies small fixed rotations.
 */
using OpenTK.Graphics.OpenGL;

namespace VertexShow
{
    class cls3DFrame
    {
        public cls3DFrame()
        { }
        public void Draw()
        {
            // These locals are reset on every call, so the angles passed below are always 0.5, 0.3
            // and 0.2 degrees, and the tilt does not accumulate between frames.
            double rotation_x = 0.0f, rotation_y = 0.0f, rotation_z = 0.0f;

            // LoadIdentity replaces whatever transform the current matrix held, so this needs a
            // current GL context and the caller's chosen matrix mode.
            GL.LoadIdentity();

            GL.Translate(0.0f, 0.0f, -4.0f);

            GL.Rotate(rotation_x + 0.5, 1.0, 0.0, 0.0);
            GL.Rotate(rotation_y += 0.3, 0.0, 1.0, 0.0);
            GL.Rotate(rotation_z += 0.20, 0.0, 0.0, 1.0);

            // Faces are drawn in this order: z = -1, y = -1, x = -1, x = 1, y = 1, z = 1, and
            // edges shared by two faces are drawn twice.
            GL.Begin(PrimitiveType.LineLoop);
            GL.Color3((byte)255, (byte)0, (byte)255);
            GL.Vertex3(1, 1, -1);
            GL.Vertex3(1, -1, -1);
            GL.Vertex3(-1, -1, -1);
            GL.Vertex3(-1, 1, -1);
            GL.End();

            GL.Begin(PrimitiveType.LineLoop);
            GL.Color3((byte)0, (byte)255, (byte)255);
            GL.Vertex3(-1, -1, -1);
            GL.Vertex3(1, -1, -1);
            GL.Vertex3(1, -1, 1);
            GL.Vertex3(-1, -1, 1);
            GL.End();

            GL.Begin(PrimitiveType.LineLoop);
            GL.Color3((byte)255, (byte)255, (byte)0);
            GL.Vertex3(-1, 1, -1);
            GL.Vertex3(-1, -1, -1);
            GL.Vertex3(-1, -1, 1);
            GL.Vertex3(-1, 1, 1);
            GL.End();

            GL.Begin(PrimitiveType.LineLoop);
            GL.Color3((byte)0, (byte)0, (byte)255);
            GL.Vertex3(1, 1, 1);
            GL.Vertex3(1, -1, 1);
            GL.Vertex3(1, -1, -1);
            GL.Vertex3(1, 1, -1);
            GL.End();

            GL.Begin(PrimitiveType.LineLoop);
            GL.Color3((byte)0, (byte)255, (byte)0);
            GL.Vertex3(-1, 1, -1);
            GL.Vertex3(-1, 1, 1);
            GL.Vertex3(1, 1, 1);
            GL.Vertex3(1, 1, -1);
            GL.End();

            GL.Begin(PrimitiveType.LineLoop);
            // Alpha is 0 here; whether that changes what appears depends on the blending state set
            // elsewhere.
            GL.Color4((byte)255, (byte)0, (byte)0, (byte)0);
            GL.Vertex3(-1, 1, 1);
            GL.Vertex3(-1, -1, 1);
            GL.Vertex3(1, -1, 1);
            GL.Vertex3(1, 1, 1);
            GL.End();
        }
    }
}
