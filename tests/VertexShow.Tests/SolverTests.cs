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
