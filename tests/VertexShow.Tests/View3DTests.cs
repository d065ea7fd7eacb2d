/*
 * Checks the OpenGL 3D view. With no mesh it draws the frame cube's lines; with a mesh it draws an
 * extruded box with a red texture at its centre. It also checks the camera presets, saving and
 * recalling the camera, the normals shader program and compilation of the other shader texts. A
 * missing texture is reported in the title and the box is drawn untextured.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using VertexShow;
using Xunit;

namespace VertexShow.Tests
{
    public class View3DTests
    {
        /// <summary>
        /// Draws the scene, then reads the single pixel at the centre of the frame. Alpha is read
        /// but dropped.
        /// </summary>
        static Color Centre(View3D v)
        {
            v.DrawScene();
            byte[] px = new byte[4];
            GL.ReadPixels(v.Width / 2, v.Height / 2, 1, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, px);
            return Color.FromArgb(px[0], px[1], px[2]);
        }

        [Fact]
        public void ShowsTheMeshFromEachPresetWithNormalsAndTexture()
        {
            // An 8 by 8 solid red image is used as the texture.
            string image = Path.Combine(Path.GetTempPath(), "vertexshow-texture.png");
            using (Bitmap b = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.Red);
                }
                b.Save(image, ImageFormat.Png);
            }
            using (Form1 f = Ui.Start())
            {
                // With no mesh the frame cube's lines show, in full colour.
                using (View3D v = new View3D(f))
                {
                    v.Setup();
                    v.DrawScene();
                    byte[] rgb = new byte[v.Width * v.Height * 3];
                    GL.ReadPixels(0, 0, v.Width, v.Height, OpenTK.Graphics.OpenGL.PixelFormat.Rgb, PixelType.UnsignedByte, rgb);
                    // At least one channel brighter than 200 shows that lines were drawn at full
                    // strength.
                    Assert.Contains(rgb, b => b > 200);
                }
                Ui.Square(f);
                f.Value = "50";
                // An extrusion 50 deep turns the square into a closed box.
                f.Extrude(false);
                f.ClearSelection();
                f.texturePath = image;
                using (View3D v = new View3D(f))
                {
                    v.Setup();
                    Assert.Contains("mesh", v.Title);
                    Color front = Centre(v);
                    // A strong red with weak green at the centre means the texture is applied.
                    Assert.True(front.R > 100 && front.G < 60, front.ToString());
                    v.Preset(1);
                    // Preset 1 moves the camera to height 150 and to X beyond 200, looking at the
                    // box from the side.
                    Assert.Equal(150, v.CameraPosition.Y, 3);
                    Assert.True(v.CameraPosition.X > 200);
                    Assert.True(Centre(v).R > 100);
                    v.SaveCamera();
                    v.Preset(2);
                    Assert.True(v.CameraPosition.Y > 200);
                    // RecallCamera brings back the saved side position, undoing preset 2's move.
                    v.RecallCamera();
                    Assert.True(v.CameraPosition.X > 200);
                    v.ShowNormals = true;
                    Centre(v);
                    // A link status of 1 means the normals program linked.
                    Assert.Equal(1, v.NormalsProgramLinked());
                    Assert.Equal(ErrorCode.NoError, GL.GetError());
                    // The other shader texts compile on the same context.
                    foreach (var shader in new[]
                    {
                        Tuple.Create(ShaderType.VertexShader, ShaderSource.defaultShaderVertex2), Tuple.Create(ShaderType.GeometryShader, ShaderSource.geometryshader1),
                        Tuple.Create(ShaderType.FragmentShader, ShaderSource.fragmentShaderSource), Tuple.Create(ShaderType.FragmentShader, ShaderSource.fragmentShader_circle_holes),
                        Tuple.Create(ShaderType.VertexShader, ShaderSource.vertexshaderempty), Tuple.Create(ShaderType.FragmentShader, ShaderSource.fragmentshaderempty)
                    })
                    {
                        int id = GL.CreateShader(shader.Item1);
                        GL.ShaderSource(id, shader.Item2);
                        GL.CompileShader(id);
                        int ok;
                        GL.GetShader(id, ShaderParameter.CompileStatus, out ok);
                        Assert.True(ok == 1, GL.GetShaderInfoLog(id));
                        GL.DeleteShader(id);
                    }
                }
                f.texturePath = Path.Combine(Path.GetTempPath(), "no-such-texture.png");
                using (View3D v = new View3D(f))
                {
                    v.Setup();
                    Assert.Contains("Cannot find bitmap file", v.Title);
                    Color plain = Centre(v);
                    // Green above 60 shows the untextured colour instead of the red texture.
                    Assert.True(plain.G > 60, plain.ToString());
                }
            }
        }
    }
}
