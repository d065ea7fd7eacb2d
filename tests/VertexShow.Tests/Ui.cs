using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VertexShow;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VertexShow.Tests
{
    /// <summary>
    /// Starts the main window as Program does and answers its message boxes.
    /// </summary>
    static class Ui
    {
        public static Form1 Start()
        {
            Form1 f = new Form1();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Runs act while a timer closes every other open form with the result; returns how many
        /// it closed.
        /// </summary>
        public static int Answer(DialogResult result, Action act)
        {
            int closed = 0;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!(f is Form1))
                        {
                            f.DialogResult = result;
                            f.Close();
                            closed++;
                        }
                    }
                };
                timer.Start();
                act();
            }
            return closed;
        }

        public static void Polygon(Form1 f, params float[] xy)
        {
            f.StartPolygon();
            for (int i = 0; i < xy.Length; i += 2)
            {
                f.AddPolygonPoint(new PointF(xy[i], xy[i + 1]));
            }
            f.EndPolygon();
        }

        /// <summary>
        /// A 100 by 100 square at (100, 100) in the current view, two faces, selected.
        /// </summary>
        public static void Square(Form1 f)
        {
            Polygon(f, 100, 100, 200, 100, 200, 200, 100, 200);
        }

        /// <summary>
        /// The colour of the net square that shows the sticker.
        /// </summary>
        public static int SquareColor(Form1 f, int sticker)
        {
            return f.triangles.First(t => f.cube.GetRuteIndex(int.Parse(t.GroupName)) == sticker).Color.ToArgb();
        }

        /// <summary>
        /// The colour at a client point when the form paints again.
        /// </summary>
        public static Color PixelAt(Form1 f, int x, int y)
        {
            using (Bitmap b = new Bitmap(f.Width, f.Height))
            {
                f.DrawToBitmap(b, new Rectangle(0, 0, f.Width, f.Height));
                Point p = f.PointToScreen(new Point(x, y));
                return b.GetPixel(p.X - f.Location.X, p.Y - f.Location.Y);
            }
        }

        public static List<int> Selected(Form1 f)
        {
            return Enumerable.Range(0, f.vertices.Count).Where(i => f.vertices[i].Selected).ToList();
        }
    }
}
