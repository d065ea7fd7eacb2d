/*
 * Shows Form1's vertices and triangles in an OpenTK window. OnLoad runs Setup, which rebuilds the
 * vertex normals and measures the mesh bounds. The resulting center and radius set the preset
 * camera distance, the clip planes and the drawn normal length. Each frame draws the frame cube,
 * clears depth, draws the lit mesh and then, if enabled, the shader-drawn normals. Camera fields
 * are shared by the presets, the arrow keys and the saved cameras, and DrawScene reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;

namespace VertexShow
{
    /// <summary>
    /// The 3D view of Form1's mesh: an OpenTK window with the frame cube, the lit and coloured
    /// faces, an optional texture and the normals shader. F1, F2, F3 are the front, right and top
    /// camera presets, the arrows turn the camera, S saves it, L brings saved ones back in turn, N
    /// shows the normals.
    /// </summary>
    public class View3D : GameWindow
    {
        /// <summary>
        /// The vertices, triangles and texturePath are read from this form on every draw.
        /// </summary>
        Form1 form;
        cls3DFrame frame = new cls3DFrame();
        Vector3 camPos, camTarget, camUp;
        /// <summary>
        /// Center and radius of the mesh's bounding box, set by Setup; the radius is at least 1.
        /// </summary>
        Vector3 center;
        float radius;
        bool textured;
        bool showNormals;
        /// <summary>
        /// normalsProgram stays -1 until DrawNormals first runs, which also fills vao, vbo and
        /// normalsCount.
        /// </summary>
        int normalsProgram = -1, vao, vbo, normalsCount;
        List<clsCameraSaving> savedCameras = new List<clsCameraSaving>();
        /// <summary>
        /// Keeps counting past the list length; RecallCamera wraps it with a modulo.
        /// </summary>
        int nextSaved;

        public event EventHandler<clsCamPresetEventArg> CamPreset;

        public View3D(Form1 form) : base(800, 600, GraphicsMode.Default, "VertexShow 3D")
        {
            this.form = form;
            // Preset only raises the event; this handler is what moves the camera, and any other
            // subscriber gets the same values.
            CamPreset += (s, e) =>
            {
                camPos = e.Pos;
                camTarget = e.Target;
                camUp = e.Up;
            };
        }

        public bool ShowNormals
        {
            get { return showNormals; }
            set { showNormals = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Setup makes GL calls, so it waits until OnLoad, when the window's context exists.
            Setup();
        }

        /// <summary>
        /// Builds the vertex normals, loads the texture and sets the front camera.
        /// </summary>
        public void Setup()
        {
            List<Vertex> verts = form.vertices;
            foreach (Vertex v in verts)
            {
                // Zeroing first means a repeated Setup starts every vertex from the same state.
                v.SetVertexNormal(new Vertex(0, 0, 0));
            }
            foreach (Triangle t in form.triangles)
            {
                t._Normal = null;
                t.AddNormalToVertices(ref verts);
            }
            // The extremes start at opposite ends of the float range, so the first vertex sets
            // both.
            Vector3 min = new Vector3(float.MaxValue), max = new Vector3(float.MinValue);
            foreach (Vertex v in verts)
            {
                min = Vector3.ComponentMin(min, new Vector3(v.X, v.Y, v.Z));
                max = Vector3.ComponentMax(max, new Vector3(v.X, v.Y, v.Z));
            }
            center = verts.Count > 0 ? (min + max) / 2 : Vector3.Zero;
            // Uses half the box diagonal. Min (0, 0, 0) and max (2, 2, 1) give center (1, 1, 0.5)
            // and radius 1.5; an empty list gives center 0 and radius 1.
            radius = verts.Count > 0 ? Math.Max((max - min).Length / 2, 1) : 1;

            TexLib.Initialize();
            string status = "no texture";
            if (form.texturePath != null)
            {
                // Only missing files and argument errors are caught and shown in the title; any
                // other exception leaves Setup.
                try
                {
                    TexLib.AddTexture("mesh", form.texturePath);
                    textured = true;
                    status = TexLib.ListTextures().Trim();
                }
                catch (Exception ex) when (ex is FileNotFoundException || ex is ArgumentException)
                {
                    status = ex.Message;
                }
            }
            Title = "VertexShow 3D - " + status;
            // Preset needs center and radius, so it follows the bounds pass.
            Preset(0);

            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Light0);
            // ColorMaterial lets the per-triangle Color3 calls set the lit material. Two-sided
            // lighting also lights faces seen from behind, and Normalize rescales normals to unit
            // length.
            GL.Enable(EnableCap.ColorMaterial);
            GL.Enable(EnableCap.Normalize);
            GL.LightModel(LightModelParameter.LightModelTwoSide, 1);
        }

        /// <summary>
        /// Sets the camera through the CamPreset event: 0 front, 1 right, 2 top.
        /// </summary>
        public void Preset(int k)
        {
            // The camera sits three radii from the center. With center (1, 1, 0.5) and radius 1.5,
            // the front preset puts it at (1, 1, -4). A k outside 0-2 throws.
            float d = radius * 3;
            Vector3[] dirs = { -Vector3.UnitZ, Vector3.UnitX, Vector3.UnitY };
            Vector3[] ups = { -Vector3.UnitY, -Vector3.UnitY, -Vector3.UnitZ };
            CamPreset?.Invoke(this, new clsCamPresetEventArg(center + dirs[k] * d, center, ups[k]));
        }

        public void SaveCamera()
        {
            // Only position and target are kept, so recalling leaves camUp as it is.
            savedCameras.Add(new clsCameraSaving(camPos, camTarget));
        }

        public void RecallCamera()
        {
            if (savedCameras.Count > 0)
            {
                // With two saved cameras, successive presses give entries 0, 1, 0, 1.
                clsCameraSaving c = savedCameras[nextSaved++ % savedCameras.Count];
                camPos = c.Pos;
                camTarget = c.Target;
            }
        }

        public Vector3 CameraPosition
        {
            get { return camPos; }
        }

        protected override void OnKeyDown(KeyboardKeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.Key)
            {
                case Key.F1:
                    Preset(0);
                    break;
                case Key.F2:
                    Preset(1);
                    break;
                case Key.F3:
                    Preset(2);
                    break;
                case Key.S:
                    SaveCamera();
                    break;
                case Key.L:
                    RecallCamera();
                    break;
                case Key.N:
                    showNormals = !showNormals;
                    break;
                case Key.Left:
                case Key.Right:
                    // Turns camPos about camUp through the target by 0.1 radian, keeping its
                    // distance to the target.
                    camPos = camTarget + Vector3.Transform(camPos - camTarget, Quaternion.FromAxisAngle(camUp, e.Key == Key.Left ? 0.1f : -0.1f));
                    break;
                case Key.Up:
                case Key.Down:
                    // This axis is perpendicular to both the view direction and camUp, so Up and
                    // Down tilt the camera over the target; camUp itself is not updated.
                    Vector3 side = Vector3.Cross(camTarget - camPos, camUp).Normalized();
                    camPos = camTarget + Vector3.Transform(camPos - camTarget, Quaternion.FromAxisAngle(side, e.Key == Key.Up ? 0.1f : -0.1f));
                    break;
                case Key.Escape:
                    Close();
                    break;
            }
        }

        protected override void OnRenderFrame(FrameEventArgs e)
        {
            base.OnRenderFrame(e);
            DrawScene();
            SwapBuffers();
        }

        public void DrawScene()
        {
            GL.Viewport(0, 0, Width, Height);
            GL.ClearColor(0.15f, 0.15f, 0.2f, 1);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            // Height is at least 1, so a zero-height window causes no division by zero.
            float aspect = Width / (float)Math.Max(Height, 1);

            // A fixed clip range for the frame cube, whatever the mesh size.
            Matrix4 proj = Matrix4.CreatePerspectiveFieldOfView(0.8f, aspect, 0.1f, 100);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref proj);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.Texture2D);
            frame.Draw();
            // Only depth is cleared, so the frame cube stays visible but never hides the mesh.
            GL.Clear(ClearBufferMask.DepthBufferBit);

            // The clip planes scale with the mesh: radius 1.5 gives 0.075 to 30. The mesh lies
            // between 2 and 4 radii from a preset or arrow-turned camera.
            proj = Matrix4.CreatePerspectiveFieldOfView(0.8f, aspect, radius * 0.05f, radius * 20);
            Matrix4 view = Matrix4.LookAt(camPos, camTarget, camUp);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref proj);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref view);
            // A w of 1 makes a point light. It is set after the view matrix is loaded, so it sits
            // at the camera.
            GL.Light(LightName.Light0, LightParameter.Position, new Vector4(camPos, 1));
            GL.Enable(EnableCap.Lighting);
            if (textured)
            {
                GL.Enable(EnableCap.Texture2D);
                GL.BindTexture(TextureTarget.Texture2D, TexLib.GetTexture("mesh"));
            }
            GL.Begin(PrimitiveType.Triangles);
            foreach (Triangle t in form.triangles)
            {
                // Selected triangles show magenta, and an empty Color falls back to light gray.
                GL.Color3(t.Selected ? Color.Magenta : t.Color.IsEmpty ? Color.LightGray : t.Color);
                foreach (int i in new[] { t.P0, t.P1, t.P2 })
                {
                    Vertex v = form.vertices[i];
                    // ComputeNormal keeps its normals with Z negated; turned back for the light.
                    Vertex n = v.Normal ?? new Vertex(0, 0, -1);
                    // The fallback (0, 0, -1) therefore reaches GL as (0, 0, 1).
                    GL.Normal3(n.X, n.Y, -n.Z);
                    GL.TexCoord2(v.u, v.v);
                    GL.Vertex3(v.X, v.Y, v.Z);
                }
            }
            GL.End();
            // Lighting and texturing are turned off so the normals pass and the next frame's cube
            // draw unlit.
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.Texture2D);
            if (showNormals)
            {
                DrawNormals(view, proj);
            }
        }

        /// <summary>
        /// Draws normals, tangents and edges through the geometry shader of ShaderSource.
        /// </summary>
        void DrawNormals(Matrix4 view, Matrix4 proj)
        {
            // The buffer is built only on the first call, so it keeps the vertices and normals as
            // they were then.
            if (normalsProgram < 0)
            {
                normalsProgram = clsShader.Create(ShaderSource.vertexshaderA, ShaderSource.geometryShaderA, ShaderSource.fragmentShaderA);
                List<float> data = new List<float>();
                foreach (Triangle t in form.triangles)
                {
                    Vertex a = form.vertices[t.P0], b = form.vertices[t.P1];
                    // One tangent per triangle, along the edge from P0 to P1, shared by all three
                    // vertices.
                    Vertex tangent = (b - a).Normalize();
                    foreach (int i in new[] { t.P0, t.P1, t.P2 })
                    {
                        Vertex v = form.vertices[i];
                        // A missing or zero-length normal falls back to (0, 0, 1), which is then
                        // stored with Z negated like the others.
                        Vertex n = v.Normal != null && v.Normal.Length > 0 ? v.Normal.Normalize() : new Vertex(0, 0, 1);
                        data.AddRange(new[] { v.X, v.Y, v.Z, n.X, n.Y, -n.Z, tangent.X, tangent.Y, tangent.Z, 1 });
                    }
                }
                normalsCount = form.triangles.Count * 3;
                vao = GL.GenVertexArray();
                vbo = GL.GenBuffer();
                GL.BindVertexArray(vao);
                GL.BindBuffer(BufferTarget.ArrayBuffer, vbo);
                GL.BufferData(BufferTarget.ArrayBuffer, data.Count * sizeof(float), data.ToArray(), BufferUsageHint.StaticDraw);
                // Ten floats give a 40-byte stride. Offsets 0, 12 and 24 bytes feed position,
                // normal and a four-float tangent (w 1) to attribute locations 0, 1 and 2.
                GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, 10 * sizeof(float), 0);
                GL.VertexAttribPointer(1, 3, VertexAttribPointerType.Float, false, 10 * sizeof(float), 3 * sizeof(float));
                GL.VertexAttribPointer(2, 4, VertexAttribPointerType.Float, false, 10 * sizeof(float), 6 * sizeof(float));
                GL.EnableVertexAttribArray(0);
                GL.EnableVertexAttribArray(1);
                GL.EnableVertexAttribArray(2);
                // Unbinding the VAO keeps later buffer and attribute calls from changing it.
                GL.BindVertexArray(0);
            }
            GL.UseProgram(normalsProgram);
            // Identity model and normal matrices, since the mesh data is already in world
            // coordinates.
            Matrix4 model = Matrix4.Identity;
            OpenTK.Matrix3 normal = OpenTK.Matrix3.Identity;
            // The uniform names must match the shader source; GL ignores a call whose location is
            // -1.
            GL.UniformMatrix4(GL.GetUniformLocation(normalsProgram, "u_model_mat"), false, ref model);
            GL.UniformMatrix3(GL.GetUniformLocation(normalsProgram, "u_normal_mat"), false, ref normal);
            GL.UniformMatrix4(GL.GetUniformLocation(normalsProgram, "u_view_mat"), false, ref view);
            GL.UniformMatrix4(GL.GetUniformLocation(normalsProgram, "u_proj_mat"), false, ref proj);
            // The normal length follows the mesh size: radius 1.5 gives 0.225.
            GL.Uniform1(GL.GetUniformLocation(normalsProgram, "u_normalScale"), radius * 0.15f);
            GL.Uniform4(GL.GetUniformLocation(normalsProgram, "u_edgeColor"), Color4.Black);
            GL.Uniform4(GL.GetUniformLocation(normalsProgram, "u_faceNormalColor"), Color4.Yellow);
            GL.Uniform4(GL.GetUniformLocation(normalsProgram, "u_normalColor"), Color4.Cyan);
            GL.Uniform4(GL.GetUniformLocation(normalsProgram, "u_tangentColor"), Color4.Red);
            GL.Uniform4(GL.GetUniformLocation(normalsProgram, "u_bitangentColor"), Color4.Lime);
            GL.BindVertexArray(vao);
            GL.DrawArrays(PrimitiveType.Triangles, 0, normalsCount);
            GL.BindVertexArray(0);
            // Returns to fixed-function state, which the next frame's immediate-mode drawing uses.
            GL.UseProgram(0);
        }

        /// <summary>
        /// The link status of the normals program, 1 when it linked; -1 before it is made.
        /// </summary>
        public int NormalsProgramLinked()
        {
            // The program exists only after a frame has been drawn with the normals shown.
            if (normalsProgram < 0)
            {
                return -1;
            }
            int ok;
            GL.GetProgram(normalsProgram, GetProgramParameterName.LinkStatus, out ok);
            return ok;
        }

        protected override void OnUnload(EventArgs e)
        {
            // Drops TexLib's cached textures, then lets the base class finish unloading.
            TexLib.ClearTextureCache();
            base.OnUnload(e);
        }
    }
}
