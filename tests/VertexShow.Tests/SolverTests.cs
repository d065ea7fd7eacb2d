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
        const string Solved = "gggggggggooooooooobbbbbbbbbrrrrrrrrryyyyyyyyywwwwwwwww";

        static bool CrossAndPairDone(char[] c)
        {
            return c[50] == 'w' && c[7] == 'g' && c[52] == 'w' && c[16] == 'o' && c[48] == 'w' && c[25] == 'b'
                && c[46] == 'w' && c[34] == 'r' && c[5] == 'g' && c[12] == 'o' && c[8] == 'g' && c[15] == 'o' && c[53] == 'w';
        }

        [Fact]
        public void FaceTurnsKeepTheCubeAndFourTurnsUndoOne()
        {
            FridrichSolver s = new FridrichSolver(Solved);
            Tools.RotateCube(s, 0, 0, "F");
            // Front turned: yellow's row next to green (44, 41, 38) goes to orange's left column.
            Assert.Equal("yyy", new string(new[] { s.Cube[9], s.Cube[12], s.Cube[15] }));
            Tools.RotateCube(s, 0, 0, "R U2 L' B D F' R2 U");
            Assert.All("gobryw", ch => Assert.Equal(9, s.Cube.Count(x => x == ch)));
            Tools.RotateCube(s, 0, 0, "U' R2 F D' B' L U2 R' F'");
            Assert.Equal(Solved, new string(s.Cube));
        }

        [Fact]
        public void SolvesTheCrossAndFirstPairOfScrambledCubes()
        {
            Random random = new Random(7);
            int skipped = 0;
            for (int n = 0; n < 150; n++)
            {
                string scramble = string.Join(" ", Enumerable.Range(0, 25).Select(i => "FRBLUD"[random.Next(6)] + new[] { "", "'", "2" }[random.Next(3)]));
                FridrichSolver s = new FridrichSolver(Solved);
                Tools.RotateCube(s, 0, 0, scramble);
                string start = new string(s.Cube);
                Cross.Solve(s);
                Assert.Equal(0, s.ErrorCode);
                F2L.Solve(s);
                if (!CrossAndPairDone(s.Cube))
                {
                    // F2L_GO's own code skips one case: the edge at 14 and the corner at 17.
                    Assert.Equal('g', s.Cube[14]);
                    Assert.Equal('g', s.Cube[17]);
                    skipped++;
                }
                FridrichSolver again = new FridrichSolver(start);
                Tools.RotateCube(again, 0, 0, s.Solution);
                Assert.Equal(new string(s.Cube), new string(again.Cube));
            }
            Assert.True(skipped < 5);
        }

        [Fact]
        public void EveryTableAlgorithmLeavesItsPieceInPlace()
        {
            Assert.Equal(92, Constants.CrossAlgs.Length);
            Assert.Equal(383, Constants.F2L_Algs.Length);
            Assert.All(Constants.F2L_Algs, a => Assert.False(string.IsNullOrEmpty(a)));
            // Undoing an algorithm from the solved cube makes its case; the algorithm solves it.
            for (int k = 0; k < 383; k++)
            {
                FridrichSolver s = new FridrichSolver(Solved);
                Tools.RotateCube(s, 0, 0, Inverse(Constants.F2L_Algs[k]));
                Tools.RotateCube(s, 5, k, "");
                Assert.Equal(Solved, new string(s.Cube));
            }
        }

        static string Inverse(string alg)
        {
            return string.Join(" ", alg.Split(' ').Reverse().Select(m => m.EndsWith("'") ? m.Substring(0, 1) : m.EndsWith("2") ? m : m + "'"));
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
                Assert.Equal(1, Ui.Answer(DialogResult.OK, f.SolveCube));
                char[] result = f.cube.GetColor(Enumerable.Range(0, 54).ToArray()).ToLower().ToCharArray();
                Assert.True(CrossAndPairDone(result));
                FridrichSolver again = new FridrichSolver(start);
                Tools.RotateCube(again, 0, 0, f.solution);
                Assert.Equal(new string(result), new string(again.Cube));
                Assert.Equal(System.Drawing.Color.White.ToArgb(), Ui.SquareColor(f, 50));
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
                Assert.Equal(1, Ui.Answer(DialogResult.OK, f.SolveCube));
                Assert.Equal(before, f.cube.GetColor(Enumerable.Range(0, 54).ToArray()));
                Assert.Null(f.solution);
            }
        }
    }
}
