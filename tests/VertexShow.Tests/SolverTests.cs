/*
 * Checks the solver's cross and first-pair stage. Fixed-seed random scrambles are solved, and
 * replaying each recorded solution on the scrambled start must give the same cube. The form's
 * SolveCommand runs the same stage and reports its moves. A cube that lacks the four white edges
 * is refused and left as it was.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CubeXdotNET;
using VertexShow;
using Xunit;

namespace VertexShow.Tests
{
    public class SolverTests
    {
        /// <summary>
        /// The letters follow the net's sticker order: nine each of g, o, b, r, y and w.
        /// </summary>
        const string Solved = "gggggggggooooooooobbbbbbbbbrrrrrrrrryyyyyyyyywwwwwwwww";

        /// <summary>
        /// Checks the white cross stickers 46, 48, 50 and 52 and the edge stickers 7, 16, 25 and 34
        /// beside them. It also checks the green-orange pair: corner 8/15/53 and edge 5/12.
        /// </summary>
        static bool CrossAndPairDone(char[] c)
        {
            return c[50] == 'w' && c[7] == 'g' && c[52] == 'w' && c[16] == 'o' && c[48] == 'w' && c[25] == 'b'
                && c[46] == 'w' && c[34] == 'r' && c[5] == 'g' && c[12] == 'o' && c[8] == 'g' && c[15] == 'o' && c[53] == 'w';
        }

        [Fact]
        public void SolvesTheCrossAndFirstPairOfScrambledCubes()
        {
            // The fixed seed makes every run use the same 150 scrambles.
            Random random = new Random(7);
            for (int n = 0; n < 150; n++)
            {
                // Each scramble has 25 moves: a face letter plus nothing, a prime or a 2.
                string scramble = string.Join(" ", Enumerable.Range(0, 25).Select(i => "FRBLUD"[random.Next(6)] + new[] { "", "'", "2" }[random.Next(3)]));
                FridrichSolver s = new FridrichSolver(Solved);
                Tools.RotateCube(s, 0, 0, scramble);
                string start = new string(s.Cube);
                Cross.Solve(s);
                Assert.Equal(0, s.ErrorCode);
                F2L.Solve(s);
                Assert.True(CrossAndPairDone(s.Cube), scramble);
                // Replaying Solution from the start state must reach the same cube, so Solution
                // has to hold every move applied.
                FridrichSolver again = new FridrichSolver(start);
                Tools.RotateCube(again, 0, 0, s.Solution);
                Assert.Equal(new string(s.Cube), new string(again.Cube));
            }
        }

        [Fact]
        public void SolveCommandShowsTheMovesAndTheCubeTheyLeave()
        {
            using (Form1 f = Ui.Start())
            {
                f.NewCube();
                // Trade the white-green edge with the yellow-orange one and flip white-red.
                f.cube.SetA_TO_B(7, 10);
                f.cube.SetA_TO_B(50, 37);
                f.cube.SetA_TO_B(34, 46);
                string start = f.cube.GetColor(Enumerable.Range(0, 54).ToArray()).ToLower();
                // A successful solve shows one message.
                Assert.Equal(1, Ui.Answer(DialogResult.OK, f.SolveCube));
                char[] result = f.cube.GetColor(Enumerable.Range(0, 54).ToArray()).ToLower().ToCharArray();
                Assert.True(CrossAndPairDone(result));
                FridrichSolver again = new FridrichSolver(start);
                Tools.RotateCube(again, 0, 0, f.solution);
                Assert.Equal(new string(result), new string(again.Cube));
                // Sticker 50's square repaints white.
                Assert.Equal(System.Drawing.Color.White.ToArgb(), Ui.SquareColor(f, 50));

                // The cross turned a quarter, the pair's edge at 14 and its corner in place: the
                // cross's D brings the corner's green to 17, F2L table entry 50.
                f.NewCube();
                foreach (int[] ab in new[] { new[] { 5, 14 }, new[] { 12, 21 }, new[] { 7, 34 }, new[] { 50, 46 }, new[] { 7, 25 }, new[] { 50, 48 }, new[] { 7, 16 }, new[] { 50, 52 } })
                {
                    f.cube.SetA_TO_B(ab[0], ab[1]);
                }
                Ui.Answer(DialogResult.OK, f.SolveCube);
                // The solution opens with the quarter turn of D.
                Assert.StartsWith("D ", f.solution);
                Assert.True(CrossAndPairDone(f.cube.GetColor(Enumerable.Range(0, 54).ToArray()).ToLower().ToCharArray()));
            }
        }

        [Fact]
        public void ACubeWithoutFourWhiteEdgesIsReported()
        {
            using (Form1 f = Ui.Start())
            {
                f.NewCube();
                f.cube.SetA_TO_B(50, 4);
                string before = f.cube.GetColor(Enumerable.Range(0, 54).ToArray());
                // One message reports the problem. The cube stays as it was and no solution is
                // stored.
                Assert.Equal(1, Ui.Answer(DialogResult.OK, f.SolveCube));
                Assert.Equal(before, f.cube.GetColor(Enumerable.Range(0, 54).ToArray()));
                Assert.Null(f.solution);
            }
        }
    }
}
