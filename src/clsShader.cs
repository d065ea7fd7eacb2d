using OpenTK.Graphics.OpenGL;
namespace VertexShow
{
    public static class clsShader
    {
        public static int Create(string vs, string gs, string fs)
        {
            int program = GL.CreateProgram();

            int vshader = GL.CreateShader(ShaderType.VertexShader);
            GL.ShaderSource(vshader, vs); GL.CompileShader(vshader);
            GL.AttachShader(program, vshader);

            int gshader = GL.CreateShader(ShaderType.GeometryShader);
            GL.ShaderSource(gshader, gs); GL.CompileShader(gshader);
            GL.AttachShader(program, gshader);

            int fshader = GL.CreateShader(ShaderType.FragmentShader);
            GL.ShaderSource(fshader, fs); GL.CompileShader(fshader);
            GL.AttachShader(program, fshader);

            // Linking combines the three attached stages into one program; the shader objects are
            // then flagged for deletion, so they go with the program.
            GL.LinkProgram(program);
            GL.DeleteShader(vshader);
            GL.DeleteShader(gshader);
            GL.DeleteShader(fshader);
            // Makes the new program current for later draw calls on this context.
            GL.UseProgram(program);
            return program;
        }
    }
}
