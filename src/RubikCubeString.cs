/*
 * Holds one cube's 54 sticker letters and builds shared lookup tables once per process. One table
 * maps net squares to stickers. The others are named swap tables that pair the stickers of two
 * corners or two edges. The static constructor walks the net grid through IsNetSquare and
 * NetSticker, then every ordered pair of corners and of edges, and records each mapping through
 * Add. Instances only read and swap their own letters; GetRuteIndex and GetSwapIndex read the
 * shared tables.
 */
using System.Collections.Generic;

namespace VertexShow
{
    /// <summary>
    /// The 54 stickers of a cube as the letters G O B R Y W, in blocks of nine: G 0-8, O 9-17,
    /// B 18-26, R 27-35, Y 36-44, W 45-53, each face 0-1-2 / 3-4-5 / 6-7-8 as seen from outside.
    /// The swap tables that RCSwapCorners asks for are derived from the corner and edge lists.
    /// </summary>
    public class RubikCubeString
    {
        /// <summary>
        /// The face of sticker i is Faces[i / 9], both in Face and in the default constructor.
        /// </summary>
        const string Faces = "GOBRYW";

        /// <summary>
        /// Three sticker indices per corner, one on each face it touches; Corners[0] = 8, 15, 53
        /// lies on G, O and W.
        /// </summary>
        public static readonly int[][] Corners =
        {
            new[] { 8, 15, 53 }, new[] { 17, 24, 51 }, new[] { 26, 33, 45 }, new[] { 35, 6, 47 },
            new[] { 2, 38, 9 }, new[] { 11, 36, 18 }, new[] { 20, 42, 27 }, new[] { 29, 44, 0 }
        };

        /// <summary>
        /// Two sticker indices per edge; the edge tables pair them by numeric order, not by face.
        /// </summary>
        public static readonly int[][] Edges =
        {
            new[] { 5, 12 }, new[] { 14, 21 }, new[] { 23, 30 }, new[] { 32, 3 },
            new[] { 1, 41 }, new[] { 10, 37 }, new[] { 19, 39 }, new[] { 28, 43 },
            new[] { 7, 50 }, new[] { 16, 52 }, new[] { 25, 48 }, new[] { 34, 46 }
        };

        /// <summary>
        /// Maps a table name to a map from sticker to partner sticker. A later entry for the same
        /// sticker in the same table replaces the earlier one.
        /// </summary>
        static readonly Dictionary<string, Dictionary<int, int>> SwapTables = new Dictionary<string, Dictionary<int, int>>();
        /// <summary>
        /// Filled in net order, so entry n is the sticker at the n-th square of the net.
        /// </summary>
        static readonly int[] RuteIndex = new int[54];

        private char[] letters = new char[54];

        public RubikCubeString()
        {
            for (int i = 0; i < 54; i++)
            {
                // Gives a solved cube; sticker 20, for example, gets Faces[2], which is 'B'.
                letters[i] = Faces[i / 9];
            }
        }

        /// <summary>
        /// A cube with the given 54 letters.
        /// </summary>
        public RubikCubeString(string letters)
        {
            // The string's length is not checked; a later lookup of a sticker past its end throws.
            this.letters = letters.ToCharArray();
        }

        static RubikCubeString()
        {
            // The net: yellow above green, red, green, orange and blue in a row, white below
            // green; its squares are numbered row by row. Yellow and white are turned so that
            // their stickers meet the green ones they touch on the cube.
            int n = 0;
            // Walks rows 0-8 by columns 0-11. The IsNetSquare cross holds 36 + 9 + 9 = 54 squares,
            // so n ends at 54 and fills RuteIndex exactly.
            for (int row = 0; row < 9; row++)
            {
                for (int col = 0; col < 12; col++)
                {
                    if (IsNetSquare(row, col))
                    {
                        RuteIndex[n++] = NetSticker(row, col);
                    }
                }
            }

            foreach (int[] a in Corners)
            {
                foreach (int[] b in Corners)
                {
                    if (a == b)
                    {
                        continue;
                    }
                    string fa = CornerFaces(a);
                    string fb = CornerFaces(b);
                    // Counts shared faces by letter. Distinct corners share no face, one face or
                    // two faces, and each count fills a different family of tables.
                    int common = 0;
                    foreach (char f in fa)
                    {
                        if (fb.Contains(f.ToString()))
                        {
                            common++;
                        }
                    }
                    if (common == 0)
                    {
                        foreach (int s in a)
                        {
                            // Each sticker of a goes to b's sticker on the opposite face; for
                            // example, a G sticker goes to b's B sticker.
                            Add("CubeDiagonalB", s, StickerOn(b, Opposite(Face(s))));
                        }
                    }
                    else if (common == 1)
                    {
                        foreach (char f in fa)
                        {
                            if (!fb.Contains(f.ToString()))
                            {
                                continue;
                            }
                            foreach (int s in a)
                            {
                                char fs = Face(s);
                                // A sticker on the shared face f maps to b's sticker on f; a
                                // sticker on any other face maps to b's sticker on the opposite
                                // face.
                                Add(PageName(f), s, StickerOn(b, fs == f ? f : Opposite(fs)));
                            }
                        }
                    }
                    else
                    {
                        // Shared faces are taken in GOBRYW order. Corners[0] (G, O, W) and
                        // Corners[1] (O, B, W) give the key OW and the reversed key WO.
                        string key = "";
                        foreach (char f in Faces)
                        {
                            if (fa.Contains(f.ToString()) && fb.Contains(f.ToString()))
                            {
                                key += f;
                            }
                        }
                        string reversed = "" + key[1] + key[0];
                        foreach (int s in a)
                        {
                            char fs = Face(s);
                            // The key table keeps the shared faces and flips the third. For those
                            // two corners, 8 goes to 24, 15 to 17 and 53 to 51.
                            Add(key, s, StickerOn(b, fs == key[0] || fs == key[1] ? fs : Opposite(fs)));
                            char crossed = fs == key[0] ? key[1] : fs == key[1] ? key[0] : Opposite(fs);
                            // The reversed table swaps the two shared faces; for the same corners,
                            // 15 goes to 51, 53 to 17, and 8 again to 24.
                            Add(reversed, s, StickerOn(b, crossed));
                        }
                    }
                }
            }

            foreach (int[] a in Edges)
            {
                foreach (int[] b in Edges)
                {
                    if (a == b)
                    {
                        continue;
                    }
                    // Sorting gives one key for both orders of a pair, so each table holds both
                    // directions.
                    int[] all = { a[0], a[1], b[0], b[1] };
                    System.Array.Sort(all);
                    string key = "EDGE-" + string.Join("-", all);
                    int alow = System.Math.Min(a[0], a[1]), ahigh = System.Math.Max(a[0], a[1]);
                    int blow = System.Math.Min(b[0], b[1]), bhigh = System.Math.Max(b[0], b[1]);
                    // The plain table pairs low with low and high with high; the starred table
                    // crosses them. For edges 5-12 and 14-21, the plain table maps 5 to 14 and 12
                    // to 21, and the starred table maps 5 to 21 and 12 to 14.
                    Add(key, alow, blow);
                    Add(key, ahigh, bhigh);
                    Add(key + "*", alow, bhigh);
                    Add(key + "*", ahigh, blow);
                }
            }
        }

        /// <summary>
        /// True in rows 3-5 across all twelve columns, or in columns 3-5 of the top and bottom
        /// bands.
        /// </summary>
        public static bool IsNetSquare(int row, int col)
        {
            return (row >= 3 && row < 6) || (col >= 3 && col < 6);
        }

        static int NetSticker(int row, int col)
        {
            // Row 0, column 3 gives r 0 and c 0, so yellow sticker 36 + 6 + 0 = 42, which is the
            // first entry of RuteIndex.
            int r = row % 3, c = col % 3;
            if (row < 3)
            {
                return 36 + (2 - c) * 3 + r;
            }
            if (row >= 6)
            {
                return 45 + c * 3 + 2 - r;
            }
            // Column blocks 0-3 of the middle band hold faces R, G, O and B; row 3, column 0 is
            // sticker 27, which is RuteIndex[9].
            int face = "3012"[col / 3] - '0';
            return face * 9 + r * 3 + c;
        }

        static void Add(string table, int a, int b)
        {
            if (!SwapTables.ContainsKey(table))
            {
                SwapTables[table] = new Dictionary<int, int>();
            }
            SwapTables[table][a] = b;
        }

        static char Face(int sticker)
        {
            return Faces[sticker / 9];
        }

        /// <summary>
        /// Pairs G with B, O with R and Y with W by their positions in the two strings.
        /// </summary>
        static char Opposite(char f)
        {
            return "BRGOWY"[Faces.IndexOf(f)];
        }

        static string PageName(char f)
        {
            // Names the table for corners that share only face f; for G this is GreenPageDiagonal.
            return new[] { "Green", "Orange", "Blue", "Red", "Yellow", "White" }[Faces.IndexOf(f)] + "PageDiagonal";
        }

        static string CornerFaces(int[] corner)
        {
            return "" + Face(corner[0]) + Face(corner[1]) + Face(corner[2]);
        }

        /// <summary>
        /// Returns -1 when the corner has no sticker on f.
        /// </summary>
        static int StickerOn(int[] corner, char f)
        {
            foreach (int s in corner)
            {
                if (Face(s) == f)
                {
                    return s;
                }
            }
            return -1;
        }

        /// <summary>
        /// The letters at the given sticker indices.
        /// </summary>
        public string GetColor(int[] ids)
        {
            string s = "";
            foreach (int i in ids)
            {
                // Keeps the order of ids; GetColor(Corners[0]) on a solved cube gives GOW.
                s += letters[i];
            }
            return s;
        }

        public char2 GetChar2(int n)
        {
            return new char2(letters[n], n);
        }

        /// <summary>
        /// Exchanges the letters at stickers a and b.
        /// </summary>
        public void SetA_TO_B(int a, int b)
        {
            char c = letters[a];
            letters[a] = letters[b];
            letters[b] = c;
        }

        /// <summary>
        /// From the number of a square in the net to its sticker index.
        /// </summary>
        public int GetRuteIndex(int n)
        {
            return RuteIndex[n];
        }

        /// <summary>
        /// The sticker that i trades with in the table, or -1 where the table has none.
        /// </summary>
        public int GetSwapIndex(string table, int i)
        {
            Dictionary<int, int> t;
            int j;
            if (SwapTables.TryGetValue(table, out t) && t.TryGetValue(i, out j))
            {
                return j;
            }
            return -1;
        }
    }
}
