/*
 * Checks drawing and picking in the 2D views, the switch that makes vertices compare by position,
 * and small geometry helpers. It also checks the closed-spline control points against their cyclic
 * equations, and the undo labels shown in the status bar.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OpenTK;
using VertexShow;
using Xunit;

namespace VertexShow.Tests
{
    public class FormTests
    {
        [Fact]
        public void ViewsDrawTheMeshAndClicksSelectFacesAndVertices()
        {
            using (Form1 f = Ui.Start())
            {
                // The mesh is rebuilt in each view, so the square lies in that view's drawing
                // plane.
                foreach (enLookFrom look in new[] { enLookFrom.Front, enLookFrom.Right, enLookFrom.Top })
                {
                    f.SetView(look);
                    f.vertices.Clear();
                    f.triangles.Clear();
                    Ui.Square(f);
                    // A click outside every face selects nothing.
                    f.ClickAt(400, 400, false);
                    Assert.Equal(0, f.selMan.NumberOfSelectedFaces);
                    // (180, 120) lies inside only one of the square's two triangles.
                    f.ClickAt(180, 120, false);
                    Assert.Equal(1, f.selMan.NumberOfSelectedFaces);
                    // Passing true adds to the selection instead of replacing it.
                    f.ClickAt(120, 180, true);
                    Assert.Equal(2, f.selMan.NumberOfSelectedFaces);
                    // A click a few pixels from corner (100, 100) picks vertex 0 and drops the
                    // selected faces.
                    f.ClickAt(102, 99, false);
                    Assert.Equal(new List<int> { 0 }, Ui.Selected(f));
                    Assert.Equal(0, f.selMan.NumberOfSelectedFaces);
                }
                // An unselected face is painted light gray; once selected it is painted in another
                // colour.
                Assert.Equal(Color.LightGray.ToArgb(), Ui.PixelAt(f, 150, 130).ToArgb());
                f.ClickAt(180, 120, false);
                Assert.NotEqual(Color.LightGray.ToArgb(), Ui.PixelAt(f, 180, 120).ToArgb());
            }
        }

        [Fact]
        public void VerticesCompareByPlaceOnlyWhenAsked()
        {
            Vertex a = new Vertex(1, 2, 3), b = new Vertex(1, 2, 3);
            // By default Equals ignores coordinates, so two vertices at the same place differ.
            Assert.False(a.Equals(b));
            // The flag is static, so the finally block resets it before other code can see it.
            Vertex.UseEqualXYZ = true;
            try
            {
                Assert.True(a.Equals(b));
                Assert.Equal(a.GetHashCode(), b.GetHashCode());
            }
            finally
            {
                Vertex.UseEqualXYZ = false;
            }
            // Area2 is the shoelace sum, twice the signed area. For this order the terms are 0,
            // -4, -4 and 0, giving -8 for a square of area 4.
            Assert.Equal(-8, VertexFunctions.Area2(new List<Vertex> { new Vertex(0, 0, 0), new Vertex(0, 2, 0), new Vertex(2, 2, 0), new Vertex(2, 0, 0) }));
            // (3, 4, 0) has length 5 and normalises to length 1.
            Assert.Equal(1, (new Vertex(3, 4, 0).Normalize()).Length, 5);
            // A point off the plane on either side is not on it.
            List<Vertex> corners = new List<Vertex> { new Vertex(0, 0, 0), new Vertex(0, 10, 0), new Vertex(0, 0, 10) };
            Triangle t = new Triangle(0, 1, 2, "t");
            // The corners span the plane X = 0, and (0, 2, 2) lies in it.
            Assert.True(t.IsPointOnPlane(new Vertex(0, 2, 2), ref corners));
            Assert.False(t.IsPointOnPlane(new Vertex(-5, 2, 2), ref corners));
        }

        [Fact]
        public void ClosedSplineControlPointsSolveTheCyclicSystem()
        {
            Point[] knots = { new Point(0, 0), new Point(100, 10), new Point(120, 90), new Point(20, 110), new Point(-30, 50) };
            PointF[] first, second;
            ClosedBezierSpline.GetCurveControlPoints(knots, out first, out second);
            int n = knots.Length;
            for (int i = 0; i < n; i++)
            {
                PointF prev = first[(i + n - 1) % n], next = first[(i + 1) % n];
                // Each first control point must satisfy first[i-1] + 4·first[i] + first[i+1] =
                // 4·K[i] + 2·K[i+1], with indices wrapping around.
                Assert.Equal(4 * knots[i].X + 2 * knots[(i + 1) % n].X, prev.X + 4 * first[i].X + next.X, 2);
                Assert.Equal(4 * knots[i].Y + 2 * knots[(i + 1) % n].Y, prev.Y + 4 * first[i].Y + next.Y, 2);
            }
        }

        [Fact]
        public void UndoStepsShowInTheStatusBar()
        {
            using (Form1 f = Ui.Start())
            {
                List<string> seen = new List<string>();
                // Every push raises NewPush with a myEvent whose desc names the step.
                f.undoStack.NewPush += (s, e) => seen.Add(((MyStack.myEvent)e).desc);
                Ui.Square(f);
                f.MoveSelection(5, 5);
                Assert.Equal(new List<string> { "Polygon", "Move" }, seen);
                // Refresh is needed before reading the status bar, which names the step that Undo
                // would take back.
                f.Refresh();
                Assert.Contains("undo: Move", f.Controls.OfType<StatusStrip>().Single().Items[0].Text);
                f.Undo();
                f.Refresh();
                Assert.Contains("undo: Polygon", f.Controls.OfType<StatusStrip>().Single().Items[0].Text);
            }
        }
    }
}
