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
            // F2LCornerCases lists the corners' stickers three by three.
            int[] c = Constants.F2LCornerCases;
            for (int i = 0; i < c.Length; i += 3)
            {
                string s = new string(new[] { Cube.Cube[c[i]], Cube.Cube[c[i + 1]], Cube.Cube[c[i + 2]] });
                if (s.Contains("g") && s.Contains("o") && s.Contains("w"))
                {
                    cc1 = c[i + s.IndexOf('g')];
                }
            }
            F2L_GO(Cube);
        }
    }
}
