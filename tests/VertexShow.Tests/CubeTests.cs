/*
 * Checks the cube net the form draws and the piece swaps made on it. A new cube gives 54 squares,
 * each of two triangles, and each square maps to its own sticker. A swap runs in a fixed order:
 * pick the first piece, mark it, pick the second, then call SwapWithMarked while Ui.Answer answers
 * any dialog. The result is read back as colour letters in sticker order, with G, O, B, R, Y and W
 * filling nine places each.
 */
using System.Linq;
using System.Windows.Forms;
using CubeXdotNET;
using VertexShow;
using Xunit;

namespace VertexShow.Tests
{
    public class CubeTests
    {
        /// <summary>
        /// Reads all 54 stickers as one string in sticker order, so a whole cube compares in a
        /// single assertion.
        /// </summary>
        static string Letters(RubikCubeString c)
        {
            return c.GetColor(Enumerable.Range(0, 54).ToArray());
        }

        /// <summary>
        /// Selects the squares of the net that show the given stickers.
        /// </summary>
        static void Pick(Form1 f, params int[] stickers)
        {
            // Clearing first leaves only the asked-for squares selected.
            f.ClearSelection();
            for (int i = 0; i < f.triangles.Count; i++)
            {
                // GroupName holds the square number as text. GetRuteIndex turns it into a sticker
                // index, and both triangles of a square share the name, so both are selected.
                if (stickers.Contains(f.cube.GetRuteIndex(int.Parse(f.triangles[i].GroupName))))
                {
                    f.SelectFace(i);
                }
            }
        }

        /// <summary>
        /// Returns what Ui.Answer reports. Callers expect 1 when the swap goes ahead and 0 when the
        /// two pieces don't match.
        /// </summary>
        static int Swap(Form1 f, int[] a, int[] b, DialogResult answer = DialogResult.OK)
        {
            Pick(f, a);
            f.MarkPiece();
            Pick(f, b);
            return Ui.Answer(answer, f.SwapWithMarked);
        }

        [Fact]
        public void NewCubeShowsTheNetInItsColours()
        {
            using (Form1 f = Ui.Start())
            {
                f.NewCube();
                // 108 triangles is two per square.
                Assert.Equal(108, f.triangles.Count);
                Assert.Equal(54, f.triangles.Select(t => t.GroupName).Distinct().Count());
                // The square-to-sticker map is a permutation: no two squares show the same
                // sticker.
                Assert.Equal(54, Enumerable.Range(0, 54).Select(f.cube.GetRuteIndex).Distinct().Count());
                Assert.Equal(new string('G', 9) + new string('O', 9) + new string('B', 9) + new string('R', 9) + new string('Y', 9) + new string('W', 9), Letters(f.cube));
                // Sticker 40 lies in the yellow block 36 to 44.
                Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), Ui.SquareColor(f, 40));
            }
        }

        [Fact]
        public void NetSquaresMeetTheStickersTheyTouchOnTheCube()
        {
            // Yellow's bottom row of squares lies on green's top row: corner 29/44/0, edge 1-41,
            // corner 2/38/9.
            RubikCubeString c = new RubikCubeString();
            Assert.Equal(new[] { 44, 41, 38 }, new[] { 6, 7, 8 }.Select(c.GetRuteIndex));
            // Green's top row is stickers 0 to 2, reached from net squares 12 to 14.
            Assert.Equal(new[] { 0, 1, 2 }, new[] { 12, 13, 14 }.Select(c.GetRuteIndex));
            // White's squares and stickers run in different orders: square 45 shows 47, 46 shows
            // 50, 47 shows 53.
            Assert.Equal(new[] { 47, 50, 53 }, new[] { 45, 46, 47 }.Select(c.GetRuteIndex));
        }

        [Fact]
        public void SwapsCornersAcrossTheCubeOnAFaceAndOnAnEdge()
        {
            using (Form1 f = Ui.Start())
            {
                f.NewCube();
                // Corner 20/42/27 reads B, Y, R. It lands on 8/15/53 as B, R, Y, so the last two
                // colours trade places on the way across.
                Assert.Equal(1, Swap(f, new[] { 8, 15, 53 }, new[] { 20, 42, 27 }));
                Assert.Equal("BRY", f.cube.GetColor(new[] { 8, 15, 53 }));
                Assert.Equal("GWO", f.cube.GetColor(new[] { 20, 42, 27 }));

                f.NewCube();
                // Here the colours keep their order both ways: G, Y, O and B, Y, R arrive
                // unchanged.
                Swap(f, new[] { 2, 38, 9 }, new[] { 20, 42, 27 });
                Assert.Equal("BYR", f.cube.GetColor(new[] { 2, 38, 9 }));
                Assert.Equal("GYO", f.cube.GetColor(new[] { 20, 42, 27 }));

                f.NewCube();
                // Both corners arrive reordered: G, Y, O becomes G, O, Y and G, O, W becomes G, W,
                // O.
                Swap(f, new[] { 8, 15, 53 }, new[] { 2, 38, 9 });
                Assert.Equal("GOY", f.cube.GetColor(new[] { 8, 15, 53 }));
                Assert.Equal("GWO", f.cube.GetColor(new[] { 2, 38, 9 }));
                // The net repaints, so sticker 53's square now shows yellow.
                Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), Ui.SquareColor(f, 53));
            }
        }

        [Fact]
        public void SwapsAndFlipsEdgesAndLeavesMismatchedPieces()
        {
            using (Form1 f = Ui.Start())
            {
                f.NewCube();
                Swap(f, new[] { 7, 50 }, new[] { 10, 37 });
                // The first squares differ in colour (green, yellow), so the starred table turns
                // the edges over as they trade places.
                Assert.Equal("YO", f.cube.GetColor(new[] { 7, 50 }));
                Assert.Equal("WG", f.cube.GetColor(new[] { 10, 37 }));

                f.NewCube();
                // Swapping an edge with itself still flips it, because its first two squares
                // differ (green, white).
                Swap(f, new[] { 7, 50 }, new[] { 7, 50 });
                Assert.Equal("WG", f.cube.GetColor(new[] { 7, 50 }));

                f.NewCube();
                string before = Letters(f.cube);
                // A corner and an edge don't match, so no dialog is answered and nothing moves.
                Assert.Equal(0, Swap(f, new[] { 8, 15, 53 }, new[] { 7, 50 }));
                Swap(f, new[] { 8, 15, 53 }, new[] { 20, 42, 27 }, DialogResult.Cancel);
                // The cube matches its state before both the mismatched swap and the cancelled
                // one.
                Assert.Equal(before, Letters(f.cube));
                Assert.Equal("Canceled", RCSwapCorners.act);
            }
        }

        [Fact]
        public void SwapTablesAnswerMinusOneWithoutAnEntry()
        {
            RubikCubeString c = new RubikCubeString();
            // A table without the index, and a table name that doesn't exist, both give -1.
            Assert.Equal(-1, c.GetSwapIndex("CubeDiagonalB", 4));
            Assert.Equal(-1, c.GetSwapIndex("NoSuchTable", 8));
            Assert.Equal(2, c.GetSwapIndex("YellowPageDiagonal", 20));
            Assert.Equal(27, c.GetSwapIndex("BR", 33));
            // RB does not send 27 back to 33, so the two tables are not inverses of each other.
            Assert.Equal(26, c.GetSwapIndex("RB", 27));
        }
    }
}
