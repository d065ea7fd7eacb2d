/*
 * Checks mesh edits made through the form. Each command acts on the selected faces and pushes one
 * undo step, and Undo must bring back the exact mesh. Mesh flattens every vertex coordinate and
 * triangle index into one string, so any leftover change shows when two snapshots are compared.
 * FacesViewer decides winding by testing each face's normal against the eye direction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using OpenTK;
using VertexShow;
using Xunit;

namespace VertexShow.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Vertices come before the bar, triangles after it, each item separated by semicolons.
        /// </summary>
        static string Mesh(Form1 f)
        {
            return string.Join(";", f.vertices.Select(v => v.X + "," + v.Y + "," + v.Z)) + "|"
                + string.Join(";", f.triangles.Select(t => t.P0 + "," + t.P1 + "," + t.P2));
        }

        /// <summary>
        /// A face counts as facing the viewer when Normal2 has a positive dot product with the eye
        /// position, taken as a vector from the origin.
        /// </summary>
        static bool FacesViewer(Form1 f, Triangle t)
        {
            Vector3 eye = f.Eye();
            List<Vertex> vs = f.vertices;
            return t.Normal2(ref vs).DotProduct(new Vertex(eye.X, eye.Y, eye.Z)) > 0;
        }

        [Fact]
        public void PolygonIsTriangulatedTowardTheViewerAndUndone()
        {
            using (Form1 f = Ui.Start())
            {
                // In the Right view clicks land in the plane X = 0, which the check on every
                // vertex's X confirms.
                f.SetView(enLookFrom.Right);
                // A concave outline, clicked counter-clockwise.
                Ui.Polygon(f, 100, 100, 100, 300, 300, 300, 300, 100, 200, 200);
                // Five outline points give 5 - 2 = 3 triangles.
                Assert.Equal(3, f.triangles.Count);
                Assert.All(f.triangles, t => Assert.True(FacesViewer(f, t)));
                Assert.All(f.triangles, t => Assert.True(t.Selected));
                Assert.All(f.vertices, v => Assert.Equal(0, v.X));
                List<Vertex> vs = f.vertices;
                float area = f.triangles.Sum(t => t.HeronsAreaOfTriangle(ref vs));
                // A 200 by 200 square is 40000. The notch (100,100), (200,200), (300,100) has base
                // 200 and height 100, which removes 10000 and leaves 30000.
                Assert.Equal(30000, area, 0);
                // One Undo removes both the faces and the vertices, so the whole polygon is a
                // single step.
                f.Undo();
                Assert.Empty(f.triangles);
                Assert.Empty(f.vertices);
            }
        }

        [Fact]
        public void MoveAlongNormalAndRotateAreUndone()
        {
            using (Form1 f = Ui.Start())
            {
                f.SetView(enLookFrom.Top);
                Ui.Square(f);
                string start = Mesh(f);
                // In the Top view the two offsets go to X and Z: vertex 0 moves from (100, 100) to
                // (110, 105).
                f.MoveSelection(10, 5);
                Assert.Equal(110, f.vertices[0].X);
                Assert.Equal(105, f.vertices[0].Z);
                f.Value = "7";
                // Value supplies the distance. The square's normal points along +Y in this view,
                // so Y rises by 7.
                f.MoveAlongNormal();
                Assert.Equal(7, f.vertices[0].Y, 4);
                f.Value = "90";
                f.RotateSelection();
                // About the Y axis through the centre (160, 7, 155): (110, 105) goes to (210, 105).
                Assert.Equal(210, f.vertices[0].X, 3);
                Assert.Equal(105, f.vertices[0].Z, 3);
                // The three Undos take back rotate, normal move and move, in reverse order.
                f.Undo();
                f.Undo();
                f.Undo();
                Assert.Equal(start, Mesh(f));
            }
        }

        [Fact]
        public void ExtrudeKeepsOrRemovesTheOriginalsAndIsUndone()
        {
            using (Form1 f = Ui.Start())
            {
                Ui.Square(f);
                string start = Mesh(f);
                f.Value = "20";
                // With false the originals stay, reversed, and the copies are pushed 20 along -Z.
                f.Extrude(false);
                // Two reversed originals, two caps and two faces for each of four sides.
                Assert.Equal(12, f.triangles.Count);
                // The four originals plus four copies give eight vertices.
                Assert.Equal(8, f.vertices.Count);
                Assert.False(FacesViewer(f, f.triangles[0]));
                // The two caps, faces 2 and 3, become the new selection.
                Assert.Equal(new List<int> { 2, 3 }, f.selMan.GetSelectedFaces());
                Assert.All(f.vertices.Skip(4), v => Assert.Equal(-20, v.Z));
                f.Undo();
                Assert.Equal(start, Mesh(f));

                f.SelectFace(0);
                f.SelectFace(1);
                f.Extrude(true);
                // With true the two originals go, so 12 - 2 = 10 triangles remain and none uses
                // only vertices 0 to 3.
                Assert.Equal(10, f.triangles.Count);
                Assert.DoesNotContain(f.triangles, t => t.P0 < 4 && t.P1 < 4 && t.P2 < 4);
                f.Undo();
                Assert.Equal(start, Mesh(f));
            }
        }

        [Fact]
        public void DeleteMirrorFlipAndRenameWorkOnTheSelectedFaces()
        {
            using (Form1 f = Ui.Start())
            {
                Ui.Square(f);
                f.DeleteFaces();
                Assert.Empty(f.triangles);
                f.Undo();
                Assert.Equal(2, f.triangles.Count);

                f.SelectFace(0);
                // Mirror(1) appends a copy of the selected face as triangle 2, with Y negated.
                f.Mirror(1);
                Assert.Equal(3, f.triangles.Count);
                Assert.Equal(-f.vertices[f.triangles[0].P0].Y, f.vertices[f.triangles[2].P0].Y);
                f.Undo();
                // Around the centre of the vertices, x = 150.
                f.selMan.MirrorFacesHorizontal(ref f.vertices, ref f.triangles, true);
                // The reflection sends x to 2 × 150 - x, which is 300 - x.
                Assert.Equal(300 - f.vertices[f.triangles[0].P0].X, f.vertices[f.triangles[2].P0].X);

                f.SelectFace(0);
                int p1 = f.triangles[0].P1;
                // FlipFaces swaps P1 and P2, which reverses the winding.
                f.FlipFaces();
                Assert.Equal(p1, f.triangles[0].P2);
                // RotateIndices moves the index at P2 back to P1.
                f.RotateIndices();
                Assert.Equal(p1, f.triangles[0].P1);
                f.Value = "Lid";
                f.RenameGroup();
                Assert.Equal("Lid", f.triangles[0].GroupName);
                f.SelectFace(1);
                // Faces 0 and 1 make the 100 by 100 square, so the total area is 10000, and their
                // groups are listed by name.
                Assert.Contains("Area: 10000", f.FaceInfoText());
                Assert.Contains("Groups: Lid, Polygon1", f.FaceInfoText());
            }
        }

        [Fact]
        public void CommandsWithNothingSelectedSaySoAndChangeNothing()
        {
            using (Form1 f = Ui.Start())
            {
                Ui.Square(f);
                f.ClearSelection();
                string start = Mesh(f);
                // Each command with nothing selected shows one message and stops.
                Assert.Equal(1, Ui.Answer(DialogResult.OK, () => f.Extrude(false)));
                Assert.Equal(1, Ui.Answer(DialogResult.OK, f.DeleteFaces));
                Assert.Equal(1, Ui.Answer(DialogResult.OK, f.RotateSelection));
                f.SelectFace(0);
                // A value that isn't a number is refused the same way.
                f.Value = "ten";
                Assert.Equal(1, Ui.Answer(DialogResult.OK, f.MoveAlongNormal));
                Assert.Equal(start, Mesh(f));
                // Only the polygon's step remains on the undo stack.
                Assert.Equal(1, f.undoStack.Count);

                // A face with no normal (its corners on one line) can't be extruded.
                f.vertices.AddRange(new[] { new Vertex(300, 300, 0), new Vertex(400, 300, 0), new Vertex(500, 300, 0) });
                // Triangle 2 has collinear corners, so it has no normal.
                f.triangles.Add(new Triangle(4, 5, 6, "line"));
                f.ClearSelection();
                f.SelectFace(2);
                f.Value = "20";
                Assert.Equal(1, Ui.Answer(DialogResult.OK, () => f.Extrude(false)));
                // The refused extrude adds no triangles.
                Assert.Equal(3, f.triangles.Count);
            }
        }
    }
}
