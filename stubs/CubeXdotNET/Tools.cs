// Stand-in for the part of the CubeXdotNET cube-solver library that Cross.cs and F2L.cs use and
// that no registry serves: the cube model and its face turns.
using System.Collections.Generic;

namespace CubeXdotNET
{
    public static class Tools
    {
        // Face letters in sticker-block order: green is front, orange right, blue back, red
        // left, yellow up, white down.
        internal const string MoveNames = "FRBLUD";

        // Where a quarter turn of each face clockwise sends each sticker.
        internal static readonly int[][] Turns = new int[6][];

        static Tools()
        {
            int[][] normal = { new[] { 0, 0, 1 }, new[] { 1, 0, 0 }, new[] { 0, 0, -1 }, new[] { -1, 0, 0 }, new[] { 0, 1, 0 }, new[] { 0, -1, 0 } };
            int[][] right = { new[] { 1, 0, 0 }, new[] { 0, 0, -1 }, new[] { -1, 0, 0 }, new[] { 0, 0, 1 }, new[] { 0, 0, 1 }, new[] { 0, 0, 1 } };
            int[][] down = { new[] { 0, -1, 0 }, new[] { 0, -1, 0 }, new[] { 0, -1, 0 }, new[] { 0, -1, 0 }, new[] { -1, 0, 0 }, new[] { 1, 0, 0 } };
            var place = new int[54][];
            var index = new Dictionary<string, int>();
            for (int i = 0; i < 54; i++)
            {
                int f = i / 9, r = i % 9 / 3, c = i % 3;
                place[i] = new int[6];
                for (int k = 0; k < 3; k++)
                {
                    place[i][k] = normal[f][k] + (c - 1) * right[f][k] + (r - 1) * down[f][k];
                    place[i][k + 3] = normal[f][k];
                }
                index[string.Join(",", place[i])] = i;
            }
            for (int f = 0; f < 6; f++)
            {
                int[] n = normal[f];
                Turns[f] = new int[54];
                for (int i = 0; i < 54; i++)
                {
                    int[] p = place[i];
                    if (p[0] * n[0] + p[1] * n[1] + p[2] * n[2] != 1)
                    {
                        Turns[f][i] = i;
                        continue;
                    }
                    // A clockwise quarter turn seen from outside: v' = n (n.v) - n x v.
                    var q = new int[6];
                    for (int h = 0; h < 6; h += 3)
                    {
                        int x = p[h], y = p[h + 1], z = p[h + 2];
                        int d = n[0] * x + n[1] * y + n[2] * z;
                        q[h] = n[0] * d - (n[1] * z - n[2] * y);
                        q[h + 1] = n[1] * d - (n[2] * x - n[0] * z);
                        q[h + 2] = n[2] * d - (n[0] * y - n[1] * x);
                    }
                    Turns[f][i] = index[string.Join(",", q)];
                }
            }
        }

        /// <summary>
        /// The other sticker of the edge that sticker p is on.
        /// </summary>
        public static int ConjugateEdge(int p)
        {
            int i = System.Array.IndexOf(Constants.EdgePositions, p);
            return Constants.EdgePositions[i ^ 1];
        }

        /// <summary>
        /// Applies Constants.CrossAlgs[k] (step 1) or Constants.F2L_Algs[k] (step 5) to the cube;
        /// for any other step, the moves in alg.
        /// </summary>
        public static void RotateCube(FridrichSolver cube, int step, int k, string alg)
        {
            if (step == 1)
            {
                alg = Constants.CrossAlgs[k];
            }
            else if (step == 5)
            {
                alg = Constants.F2L_Algs[k];
            }
            foreach (int f in Parse(alg))
            {
                char[] next = new char[54];
                for (int i = 0; i < 54; i++)
                {
                    next[Turns[f][i]] = cube.Cube[i];
                }
                cube.Cube = next;
            }
        }

        /// <summary>
        /// The quarter turns of a move text such as "R U2 F'", as face numbers.
        /// </summary>
        internal static List<int> Parse(string alg)
        {
            var turns = new List<int>();
            foreach (string m in alg.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                int times = m.EndsWith("2") ? 2 : m.EndsWith("'") ? 3 : 1;
                for (int t = 0; t < times; t++)
                {
                    turns.Add(MoveNames.IndexOf(m[0]));
                }
            }
            return turns;
        }
    }
}
