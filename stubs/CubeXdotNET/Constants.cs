// Stand-in for the part of the CubeXdotNET cube-solver library that Cross.cs and F2L.cs use and
// that no registry serves: its algorithm tables. They are found here by breadth-first search on
// the cube model in Tools and checked by applying them; none is typed in.
using System;
using System.Collections.Generic;

namespace CubeXdotNET
{
    public static class Constants
    {
        /// <summary>
        /// The 24 edge stickers, each next to the other sticker of its edge.
        /// </summary>
        public static readonly int[] EdgePositions = { 1, 41, 10, 37, 19, 39, 28, 43, 5, 12, 14, 21, 23, 30, 32, 3, 7, 50, 16, 52, 25, 48, 34, 46 };

        // The positions F2L_GO reads for the green sticker of the green-orange edge and of the
        // green-orange-white corner, in its order.
        internal static readonly int[] F2LEdgeCases = { 5, 12, 14, 21, 23, 30, 32, 3, 1, 41, 10, 37, 19, 39, 28, 43 };
        internal static readonly int[] F2LCornerCases = { 8, 15, 53, 17, 24, 51, 26, 33, 45, 35, 6, 47, 2, 38, 9, 11, 36, 18, 20, 42, 27, 29, 44, 0 };

        /// <summary>
        /// Four blocks of 23 (orange, green, blue, red): each moves that colour's white edge from
        /// every edge sticker but its target to the target, keeping the edges Cross.Solve places
        /// before it (green, orange, blue, red in that order).
        /// </summary>
        public static readonly string[] CrossAlgs = new string[92];

        /// <summary>
        /// Index edgeCase * 24 + cornerCase - 1: puts the green-orange edge and the
        /// green-orange-white corner into their slot and keeps the cross.
        /// </summary>
        public static readonly string[] F2L_Algs = new string[383];

        static Constants()
        {
            // Cross: targets of the white stickers, in the order Cross.Solve places the edges.
            int[] targets = { 50, 52, 48, 46 };
            int[] blocks = { 23, 0, 46, 69 };
            var turns = SingleTurns();
            for (int k = 0; k < 4; k++)
            {
                int[] goal = new int[k + 1];
                Array.Copy(targets, goal, k + 1);
                var found = Search(goal, turns);
                var alone = Search(new[] { targets[k] }, turns);
                for (int s = 0, n = 0; s < 24; s++)
                {
                    int source = EdgePositions[s];
                    if (source == targets[k])
                    {
                        continue;
                    }
                    int[] start = (int[])goal.Clone();
                    start[k] = source;
                    // A source on a slot filled before can't occur in Cross.Solve; only the edge
                    // itself is moved then.
                    bool taken = Array.IndexOf(targets, source, 0, k) >= 0 || Array.IndexOf(targets, Tools.ConjugateEdge(source), 0, k) >= 0;
                    CrossAlgs[blocks[k] + n++] = taken ? Path(alone, turns, new[] { source }, new[] { targets[k] }) : Path(found, turns, start, goal);
                }
            }

            // F2L: macros that leave the white cross in place: up-face turns, and a side face
            // turned, the up face turned, the side face turned back.
            var macros = new List<List<int>>();
            for (int u = 1; u < 4; u++)
            {
                macros.Add(Repeat(4, u));
                for (int f = 0; f < 4; f++)
                {
                    foreach (int t in new[] { 1, 3 })
                    {
                        var m = Repeat(f, t);
                        m.AddRange(Repeat(4, u));
                        m.AddRange(Repeat(f, 4 - t));
                        macros.Add(m);
                    }
                }
            }
            int[] solved = { 5, 8 };
            var pairs = Search(solved, macros);
            for (int e = 0; e < 16; e++)
            {
                for (int c = 0; c < 24; c++)
                {
                    if (e > 0 || c > 0)
                    {
                        F2L_Algs[e * 24 + c - 1] = Path(pairs, macros, new[] { F2LEdgeCases[e], F2LCornerCases[c] }, solved);
                    }
                }
            }
        }

        static List<int> Repeat(int face, int times)
        {
            var l = new List<int>();
            for (int i = 0; i < times; i++)
            {
                l.Add(face);
            }
            return l;
        }

        static List<List<int>> SingleTurns()
        {
            var moves = new List<List<int>>();
            for (int f = 0; f < 6; f++)
            {
                for (int t = 1; t < 4; t++)
                {
                    moves.Add(Repeat(f, t));
                }
            }
            return moves;
        }

        static int[] Apply(List<int> turns, int[] stickers)
        {
            int[] r = (int[])stickers.Clone();
            foreach (int f in turns)
            {
                for (int i = 0; i < r.Length; i++)
                {
                    r[i] = Tools.Turns[f][r[i]];
                }
            }
            return r;
        }

        static long Key(int[] stickers)
        {
            long k = 0;
            foreach (int s in stickers)
            {
                k = k * 54 + s;
            }
            return k;
        }

        /// <summary>
        /// Breadth-first search from goal over the moves, each of which sends the tracked stickers
        /// somewhere; records for every state reached the state before it and the move.
        /// </summary>
        static Dictionary<long, KeyValuePair<long, int>> Search(int[] goal, List<List<int>> moves)
        {
            var parent = new Dictionary<long, KeyValuePair<long, int>>();
            var queue = new Queue<int[]>();
            parent[Key(goal)] = new KeyValuePair<long, int>(-1, -1);
            queue.Enqueue(goal);
            while (queue.Count > 0)
            {
                int[] s = queue.Dequeue();
                long key = Key(s);
                for (int m = 0; m < moves.Count; m++)
                {
                    int[] n = Apply(moves[m], s);
                    long nk = Key(n);
                    if (!parent.ContainsKey(nk))
                    {
                        parent[nk] = new KeyValuePair<long, int>(key, m);
                        queue.Enqueue(n);
                    }
                }
            }
            return parent;
        }

        /// <summary>
        /// The moves back from start to the goal of the search, checked by applying them.
        /// </summary>
        static string Path(Dictionary<long, KeyValuePair<long, int>> parent, List<List<int>> moves, int[] start, int[] goal)
        {
            var path = new List<int>();
            for (long k = Key(start); parent[k].Key != -1; k = parent[k].Key)
            {
                List<int> m = moves[parent[k].Value];
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    path.AddRange(Repeat(m[i], 3));
                }
            }
            if (Key(Apply(path, start)) != Key(goal))
            {
                throw new InvalidOperationException("algorithm check failed");
            }
            return Name(path);
        }

        /// <summary>
        /// Writes quarter turns as move text, runs of the same face joined: "R U2 R'".
        /// </summary>
        static string Name(List<int> turns)
        {
            var parts = new List<string>();
            for (int i = 0; i < turns.Count;)
            {
                int j = i;
                while (j < turns.Count && turns[j] == turns[i])
                {
                    j++;
                }
                int times = (j - i) % 4;
                if (times > 0)
                {
                    parts.Add(Tools.MoveNames[turns[i]] + (times == 2 ? "2" : times == 3 ? "'" : ""));
                }
                i = j;
            }
            return string.Join(" ", parts);
        }
    }
}
