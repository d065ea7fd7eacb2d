/*
 * Checks the outline and vertex tools. It finds border vertices and rim outlines, and closes
 * vertex selections into faces in every view. It selects vertices inside a closed box, and cleans
 * up unused, double and near vertices while keeping triangle indices pointing at the right places.
 * It also builds curves whose new vertices are joined by lines. Hexagon gives a convex six-point
 * outline on vertices 0 to 5, and Select rebuilds a vertex selection in a chosen order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VertexShow;
using Xunit;

namespace VertexShow.Tests
{
    public class OutlineTests
    {
        /// <summary>
        /// Its area is a 200 by 100 rectangle plus two triangles of base 200 and height 40: 20000 +
        /// 4000 + 4000 = 28000.
        /// </summary>
        static Form1 Hexagon()
        {
            Form1 f = Ui.Start();
            Ui.Polygon(f, 100, 100, 200, 60, 300, 100, 300, 200, 200, 240, 100, 200);
            return f;
        }

        static void Select(Form1 f, params int[] ids)
        {
            f.ClearSelection();
            foreach (int i in ids)
            {
                f.SelectVertex(i);
            }
        }

        [Fact]
        public void FindBordersAndSelectOutlineSelectTheRim()
        {
            using (Form1 f = Ui.Start())
            {
                Ui.Square(f);
                // On a lone square all four vertices are border vertices.
                Ui.Answer(DialogResult.OK, f.FindBorderVertices);
                Assert.Equal(Enumerable.Range(0, 4), Ui.Selected(f));
                // A face with no selected neighbour starts its own walk.
                Ui.Polygon(f, 400, 100, 500, 100, 450, 200);
                // This time no message is answered.
                Assert.Equal(0, Ui.Answer(DialogResult.OK, f.FindBorderVertices));
                // Only the new triangle's vertices, 4 to 6, come back.
                Assert.Equal(new List<int> { 4, 5, 6 }, Ui.Selected(f).OrderBy(i => i));
            }
            using (Form1 f = Hexagon())
            {
                // SelectOutline selects all six rim vertices of the hexagon.
                f.SelectOutline();
                Assert.Equal(Enumerable.Range(0, 6), Ui.Selected(f).OrderBy(i => i));
                // The edges two faces share go; the six of the outline stay.
                Assert.Equal(6, f.ShowEdges().Count);
                // The edges stay when the form paints again, until the next click.
                Assert.Equal(Color.Orange.ToArgb(), Ui.PixelAt(f, 300, 150).ToArgb());
                // A click on empty space clears the orange edges.
                f.ClickAt(600, 600, false);
                Assert.NotEqual(Color.Orange.ToArgb(), Ui.PixelAt(f, 300, 150).ToArgb());
            }
        }

        [Fact]
        public void MakeFaceClosesSelectedVerticesOrAnOutline()
        {
            using (Form1 f = Hexagon())
            {
                f.DeleteFaces();
                // The vertices are picked out of order, but MakeFace still builds the hexagon: 6 -
                // 2 = 4 triangles and area 28000.
                Select(f, 3, 0, 4, 1, 5, 2);
                f.MakeFace();
                Assert.Equal(4, f.triangles.Count);
                Assert.Equal(28000, f.triangles.Sum(t => t.HeronsAreaOfTriangle(ref f.vertices)), 0);
                Vertex eye = new Vertex(0, 0, -1);
                // In the default view the new faces have normals with a positive dot product with
                // (0, 0, -1).
                Assert.All(f.triangles, t => Assert.True(t.Normal2(ref f.vertices).DotProduct(eye) > 0));
                f.Undo();
                Assert.Empty(f.triangles);
                // The same outline drawn in the Right and the Top view.
                for (int k = 6; k <= 12; k += 6)
                {
                    f.SetView(k == 6 ? enLookFrom.Right : enLookFrom.Top);
                    Ui.Polygon(f, 100, 100, 200, 60, 300, 100, 300, 200, 200, 240, 100, 200);
                    f.DeleteFaces();
                    Select(f, k + 3, k, k + 4, k + 1, k + 5, k + 2);
                    f.MakeFace();
                    Assert.Equal(28000, f.triangles.Sum(t => t.HeronsAreaOfTriangle(ref f.vertices)), 0);
                    f.Undo();
                }
                // Two vertices can't make a face, so one message is shown.
                Assert.Equal(1, Ui.Answer(DialogResult.OK, () => { Select(f, 0, 1); f.MakeFace(); }));
            }
        }

        [Fact]
        public void SelectInsideFindsVerticesWithinAClosedBox()
        {
            using (Form1 f = Ui.Start())
            {
                // The eight cube corners span x and y from 100 to 200 and z from 0 to 100. Corner
                // index = 4·x + 2·y + z, with each coordinate taken as 0 or 1.
                int[] c = { 0, 100 };
                foreach (int x in c)
                {
                    foreach (int y in c)
                    {
                        foreach (int z in c)
                        {
                            f.vertices.Add(new Vertex(x + 100, y + 100, z));
                        }
                    }
                }
                int[][] quads = { new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 }, new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 } };
                foreach (int[] q in quads)
                {
                    f.triangles.Add(new Triangle(q[0], q[1], q[2], "box"));
                    f.triangles.Add(new Triangle(q[0], q[2], q[3], "box"));
                }
                // Vertices 8 (150, 150, 50) and 9 (130, 170, 20) are inside the box. Vertex 10 has
                // x = 250 and is outside.
                f.vertices.Add(new Vertex(150, 150, 50));
                f.vertices.Add(new Vertex(130, 170, 20));
                f.vertices.Add(new Vertex(250, 150, 50));
                for (int i = 0; i < f.triangles.Count; i++)
                {
                    // All twelve box faces are selected, which gives SelectInside a closed
                    // surface.
                    f.SelectFace(i);
                }
                f.SelectInside();
                Assert.Equal(new List<int> { 8, 9 }, Ui.Selected(f));
            }
        }

        [Fact]
        public void VertexCleanupsKeepTheFacesAndLinesOnTheirVertices()
        {
            using (Form1 f = Ui.Start())
            {
                Ui.Square(f);
                f.ClearSelection();
                f.vertices.Add(new Vertex(500, 500, 0));
                // Inserting at 0 shifts every vertex up one place, so each triangle index is
                // raised to match. The vertex at (500, 500) is also left unused.
                f.vertices.Insert(0, new Vertex(400, 400, 0));
                f.triangles.ForEach(t => { t.P0++; t.P1++; t.P2++; });
                f.SelectVertex(0);
                // Vertex 0 is used by no face. After it is deleted the indices shift back, so P0
                // again points at X = 100.
                Assert.Equal(1, Ui.Answer(DialogResult.OK, () => f.DeleteVertices()));
                Assert.Equal(100, f.vertices[f.triangles[0].P0].X);
                // RemoveUnused drops only the unused (500, 500) vertex, leaving four.
                Ui.Answer(DialogResult.OK, () => Assert.Equal(1, f.RemoveUnused()));
                Assert.Equal(4, f.vertices.Count);

                // A mirrored copy of a face brings three doubles.
                f.SelectFace(0);
                f.Mirror(2);
                // RemoveDoubles repoints the copy at the original vertices, so triangle 2 ends
                // with triangle 0's indices.
                Ui.Answer(DialogResult.OK, () => Assert.Equal(3, f.RemoveDoubles()));
                Assert.Equal(4, f.vertices.Count);
                Assert.Equal(new[] { f.triangles[0].P0, f.triangles[0].P1, f.triangles[0].P2 }, new[] { f.triangles[2].P0, f.triangles[2].P1, f.triangles[2].P2 });

                // Vertex 4 lies 0.0004 from vertex 0 at (100, 100, 0).
                f.vertices.Add(new Vertex(100.0004f, 100, 0));
                f.triangles.Add(new Triangle(4, 1, 2, "near"));
                // MergeClose folds it into vertex 0, so triangle 3's P0 becomes 0.
                Ui.Answer(DialogResult.OK, () => Assert.Equal(1, f.MergeClose()));
                Assert.Equal(0, f.triangles[3].P0);
            }
        }

        [Fact]
        public void CurvesAddVerticesJoinedByLines()
        {
            using (Form1 f = Ui.Start())
            {
                f.vertices.Add(new Vertex(100, 100, 0));
                f.vertices.Add(new Vertex(200, 300, 0));
                f.vertices.Add(new Vertex(300, 100, 0));
                Select(f, 0, 1, 2);
                // A value of 5 adds vertices 3 to 7 at t = 0, 0.25, 0.5, 0.75 and 1, joined by
                // four lines.
                f.Value = "5";
                f.BezierCurve();
                Assert.Equal(8, f.vertices.Count);
                Assert.Equal(4, f.lines.Count);
                // At t = 0.5 the quadratic gives 0.25·(100,100) + 0.5·(200,300) + 0.25·(300,100),
                // which is (200, 200).
                Assert.Equal(200, f.vertices[5].X, 3);
                Assert.Equal(200, f.vertices[5].Y, 3);
                Assert.Equal(300, f.vertices[7].X, 3);

                // The point is the midpoint between vertex 6 at (250, 175) and vertex 7 at (300,
                // 100). A click on a line selects its two end vertices.
                f.ClickAt(275, 137.5f, false);
                Assert.Equal(new List<int> { 6, 7 }, Ui.Selected(f));

                Select(f, 0, 1, 2);
                // Circle3 adds 36 vertices and 36 lines, so the circle is closed.
                f.Circle3();
                Assert.Equal(44, f.vertices.Count);
                Assert.Equal(40, f.lines.Count);
                // The circle through (100,100), (200,300), (300,100) has its centre at (200, 175).
                Assert.All(f.vertices.Skip(8), v => Assert.Equal(125, Vertex.Distance(v, new Vertex(200, 175, 0)), 2));

                Select(f, 0, 1, 2);
                // ClosedSpline adds 30 vertices and 30 lines, ten for each of the three spans.
                f.ClosedSpline();
                Assert.Equal(74, f.vertices.Count);
                Assert.Equal(70, f.lines.Count);
                // Vertex 54 = 44 + 10 begins the second span, so it sits on the knot (200, 300).
                Assert.Equal(200, f.vertices[54].X, 3);
                Assert.Equal(300, f.vertices[54].Y, 3);

                // Two points don't define a circle, so one message is shown and no vertices are
                // added.
                Assert.Equal(1, Ui.Answer(DialogResult.OK, () => { Select(f, 0, 1); f.Circle3(); }));
                Assert.Equal(74, f.vertices.Count);

                // A curve pushes no undo step: undoing the polygon under it drops the curve's lines.
                Ui.Polygon(f, 500, 300, 700, 300, 600, 450);
                // The new polygon's vertices are 74 to 76.
                Select(f, 74, 75, 76);
                f.BezierCurve();
                f.Undo();
                Assert.Equal(74, f.vertices.Count);
                // The counts are back to 74 vertices and 70 lines.
                Assert.Equal(70, f.lines.Count);
            }
        }
    }
}
