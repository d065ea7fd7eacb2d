// Stand-in for the part of the CubeXdotNET cube-solver library that F2L.cs belongs to and that no
// registry serves: the step that finds the green-orange pair and hands it to F2L_GO.
namespace CubeXdotNET
{
    public static partial class F2L
    {
        // Where the green stickers of the green-orange edge and the green-orange-white corner are.
        static int ecc1;
        static int cc1;

        public static void Solve(FridrichSolver Cube)
        {
            for (int i = 0; i < 24; i++)
            {
                int p = Constants.EdgePositions[i];
                if (Cube.Cube[p] == 'g' && Cube.Cube[Tools.ConjugateEdge(p)] == 'o')
                {
                    ecc1 = p;
                }
            }
            foreach (int[] c in new[] { new[] { 8, 15, 53 }, new[] { 17, 24, 51 }, new[] { 26, 33, 45 }, new[] { 35, 6, 47 }, new[] { 2, 38, 9 }, new[] { 11, 36, 18 }, new[] { 20, 42, 27 }, new[] { 29, 44, 0 } })
            {
                string s = new string(new[] { Cube.Cube[c[0]], Cube.Cube[c[1]], Cube.Cube[c[2]] });
                if (s.Contains("g") && s.Contains("o") && s.Contains("w"))
                {
                    cc1 = c[s.IndexOf('g')];
                }
            }
            F2L_GO(Cube);
        }
    }
}
