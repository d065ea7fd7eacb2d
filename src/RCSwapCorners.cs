/*
 * Takes two facet selections written as number strings, confirms each with an OK/Cancel message
 * box, and then rewrites cube facets through RC.SetA_TO_B at targets that RC.GetSwapIndex looks up
 * under a text key. Every number is first mapped through RC.GetRuteIndex, and later tests work on
 * those mapped indices, sorted into six disjoint ranges of nine: 0-8, 9-17, 18-26, 27-35, 36-44
 * and 45-53. Three-number selections are treated as corners. How many range letters the two
 * corners share (0, 1 or 2) picks the cube-diagonal, page-diagonal or straight key. Two-number
 * selections are treated as edges and keyed by a label built from their four sorted indices. All
 * state is static and shared: RC must be set before Swap runs, Sel1Color and Sel2Color steer the
 * key choice, act records the outcome and msg keeps the last dialog text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VertexShow
{
    /// <summary>
    /// Every member is static, so all callers share RC, act, the selection colours and the message
    /// text; an instance made with the empty constructor carries no state of its own.
    /// </summary>
    public class RCSwapCorners
    {
        //0-1-2
        //3-4-5
        //6-7-8

        static string msg = "";
        /// <summary>
        /// Cube model that every lookup and write goes through; it must be assigned before Swap or
        /// any helper runs, since each one dereferences it without a check.
        /// </summary>
        public static RubikCubeString RC { get; set; }
        /// <summary>
        /// Set to "Handled" after a write or "Canceled" when the dialog is closed with Cancel. Swap
        /// never clears it first, so a call that writes nothing leaves the previous value in place.
        /// That happens when the split matches neither length, when the shared count is 3, or when
        /// an edge key yields -1.
        /// </summary>
        public static string act { get; set; }
        /// <summary>
        /// This class only reads these two letters. The edge path appends "*" to its key when they
        /// differ, and SwapCornersStraight compares both with the second shared letter to decide
        /// whether to reverse its key.
        /// </summary>
        public static char Sel1Color { get; set; }
        public static char Sel2Color { get; set; }
        public RCSwapCorners()
        {
        }

        /// <summary>
        /// Both arguments are mapped through RC.GetRuteIndex before the write, so this expects raw
        /// selection numbers rather than already mapped indices.
        /// </summary>
        static void SwapColors(int a, int b)
        {
            RC.SetA_TO_B( RC.GetRuteIndex(a) , RC.GetRuteIndex(b) );
            act = "Handled";
        }


        /// <summary>
        /// Returns the colours of f's three facets ordered by the range each facet lies in (0-8
        /// first, 45-53 last), not by their position in f. For f = {40, 2, 30} it gives the colour
        /// of 2, then of 30, then of 40. A facet outside 0-53 adds nothing, and two facets in one
        /// range keep their order from f.
        /// </summary>
        static string CornerRot(int[] f)
        {
            //0-1-2
            //3-4-5
            //6-7-8

            int[] G = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            int[] O = new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
            int[] B = new int[] { 18, 19, 20, 21, 22, 23, 24, 25, 26 };
            int[] R = new int[] { 27, 28, 29, 30, 31, 32, 33, 34, 35 };
            int[] Y = new int[] { 36, 37, 38, 39, 40, 41, 42, 43, 44 };
            int[] W = new int[] { 45, 46, 47, 48, 49, 50, 51, 52, 53 };

            string str = "";
            // Each range is tested against f[0], f[1] and f[2] in turn. Because the ranges are
            // disjoint, each facet is appended at most once.
            if ( G.Contains(f[0]) )
            {
                str += RC.GetColor(new int[] { f[0] });
            }
            if ( G.Contains(f[1]) )
            {
                str += RC.GetColor(new int[] { f[1] });
            }
            if (G.Contains(f[2]))
            {
                str += RC.GetColor(new int[] { f[2] });
            }

            if (O.Contains(f[0]))
            {
                str += RC.GetColor(new int[] { f[0] });
            }
            if (O.Contains(f[1]))
            {
                str += RC.GetColor(new int[] { f[1] });
            }
            if (O.Contains(f[2]))
            {
                str += RC.GetColor(new int[] { f[2] });
            }

            if (B.Contains(f[0]))
            {
                str += RC.GetColor(new int[] { f[0] });
            }
            if (B.Contains(f[1]))
            {
                str += RC.GetColor(new int[] { f[1] });
            }
            if (B.Contains(f[2]))
            {
                str += RC.GetColor(new int[] { f[2] });
            }

            if (R.Contains(f[0]))
            {
                str += RC.GetColor(new int[] { f[0] });
            }
            if (R.Contains(f[1]))
            {
                str += RC.GetColor(new int[] { f[1] });
            }
            if (R.Contains(f[2]))
            {
                str += RC.GetColor(new int[] { f[2] });
            }

            if (Y.Contains(f[0]))
            {
                str += RC.GetColor(new int[] { f[0] });
            }
            if (Y.Contains(f[1]))
            {
                str += RC.GetColor(new int[] { f[1] });
            }
            if (Y.Contains(f[2]))
            {
                str += RC.GetColor(new int[] { f[2] });
            }

            if (W.Contains(f[0]))
            {
                str += RC.GetColor(new int[] { f[0] });
            }
            if (W.Contains(f[1]))
            {
                str += RC.GetColor(new int[] { f[1] });
            }
            if (W.Contains(f[2]))
            {
                str += RC.GetColor(new int[] { f[2] });
            }


                return str;
        }




        /// <summary>
        /// s0 and s1 must use ", " exactly as the separator; "1,2,3" splits into one element and
        /// neither branch runs. Both strings need the same count, 3 for a corner or 2 for an edge.
        /// Each part goes through int.Parse, so a non-numeric part throws FormatException before
        /// any dialog is shown.
        /// </summary>
        public static void Swap(string s0 , string s1)
        {
            string[] spl0 = s0.Split(new[] { ", " }, StringSplitOptions.None);
            string[] spl1 = s1.Split(new[] { ", " }, StringSplitOptions.None);

            // Corner

            if (spl0.Length == spl1.Length && spl0.Length == 3)
            {
                int[] f0 = new int[3];
                int[] f1 = new int[3];

                // From here on, range tests, labels and keys all work on the indices returned by
                // RC.GetRuteIndex, not on the typed numbers.
                f0[0] = RC.GetRuteIndex( int.Parse( spl0[0] ) );
                f0[1] = RC.GetRuteIndex( int.Parse( spl0[1] ) );
                f0[2] = RC.GetRuteIndex( int.Parse( spl0[2] ) );

                f1[0] = RC.GetRuteIndex( int.Parse(spl1[0]) );
                f1[1] = RC.GetRuteIndex( int.Parse(spl1[1]) );
                f1[2] = RC.GetRuteIndex( int.Parse(spl1[2]) );

                // Colours of the whole corner, used only in the dialog text.
                string s00 = RC.GetColor(f0);
                string s11 = RC.GetColor(f1);

                // IdentifyCorner lists the touched ranges as letters in the fixed order G, O, B,
                // R, Y, W, and FindCommonLetters reads three letters of id1. So each corner's
                // three mapped indices have to fall in three different ranges. Example: id0 "GOY"
                // and id1 "GRY" share G and Y, giving a count of 2.
                string id0 = IdentifyCorner(f0);
                string id1 = IdentifyCorner(f1);
                int CommonCnt = FindCommonLetters(id0, id1);

                string CornerRot0 = CornerRot(f0);
                string CornerRot1 = CornerRot(f1);

                // Lines are separated by "\r". Each one shows the typed text, the mapped indices
                // and the colours, followed by both location labels and both range-ordered colour
                // strings.
                msg = "\r" + s0 + " (" + f0[0].ToString() + "-" + f0[1].ToString() + "-" + f0[2].ToString() + ") " + s00 + "\r" + s1 + " (" + f1[0].ToString() + "-" + f1[1].ToString() + "-" + f1[2].ToString() + ") " + s11 +
                "\rCorner location: " + id0 + "\rCorner location: " + id1;
                msg += "\rCorner rotation: " + CornerRot0 + "-" + CornerRot1;

                // A count of 0 means the corners share no range. Only f0 is passed on, and each of
                // its facets is written to the target the "CubeDiagonalB" table gives.
                if (CommonCnt == 0 ) //No common area so  is diagonalt
                {
                    DialogResult dr = MessageBox.Show("Swapping corners cube diagonalt:" + msg, "Rubic Cube", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {
                        SwapCubeDiagonalt(f0);
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        act = "Canceled";
                        return;
                    }
                }
                else if (CommonCnt == 1) // One common area so both share same center after swap and is Caled Side diagonalt
                {
                    DialogResult dr = MessageBox.Show("Swapping corners side diagonalt:" + msg, "Rubic Cube", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {
                        // With exactly one shared letter, SwapCornerSideDiagonalt uses the range
                        // both corners touch to choose its key.
                        SwapCornerSideDiagonalt(f0, f1, id0, id1);
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        act = "Canceled";
                        return;
                    }
                }
                else if (CommonCnt == 2) // Two common areas so after swap corners rest in same Center like before swap
                {

                    DialogResult dr = MessageBox.Show("Swapping corners straight:" + msg, "Rubic Cube", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {
                        // With two shared letters, FindTwoCommonLetters returns them in id0's
                        // order, for example "GY". That string becomes the lookup key.
                        string twocom = FindTwoCommonLetters(id0, id1);
                        SwapCornersStraight(f0, twocom);    
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        act = "Canceled";
                        return;
                    }
                }

                // A count of 3, meaning both selections sit on the same corner, reaches this point
                // with no dialog and no write.
                return;

            }

            // Edge
            if (spl0.Length == spl1.Length && spl0.Length == 2)
            {
                int[] f0 = new int[2];
                int[] f1 = new int[2];

                f0[0] = RC.GetRuteIndex( int.Parse( spl0[0] ) );
                f0[1] = RC.GetRuteIndex( int.Parse( spl0[1] ) );


                f1[0] = RC.GetRuteIndex( int.Parse(spl1[0]) );
                f1[1] = RC.GetRuteIndex( int.Parse(spl1[1]) );

                string ss0 = RC.GetColor(f0);
                string ss1 = RC.GetColor(f1);

                // When both selections start with the same mapped index, they are treated as one
                // edge. Only its own two facets are shown in the dialog.
                if (f0[0] == f1[0])
                {
                    msg = "Swapping edge:\r" + s0 + " (" + f0[0].ToString() + "-" + f0[1].ToString() + ") Edge colors: " + ss0;
                }
                else
                {
                    // For two different edges the dialog lists both, each with its typed text,
                    // mapped indices and colours.
                    msg = "Swapping edges:\r" + s0 + " (" + f0[0].ToString() + "-" + f0[1].ToString() + ") Edge colors: " + ss0 + 
                        
                        "\r" + s1 + " (" + f1[0].ToString() + "-" + f1[1].ToString() + ") Edge colors: " + ss1;

                }


                DialogResult dr = MessageBox.Show(msg, "Rubic Cube", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    // The single-edge case writes f0[0] to f0[1] directly, with no key lookup.
                    if (f0[0] == f1[0])
                    {
                        RC.SetA_TO_B(f0[0], f0[1]);
                        act = "Handled";
                        return;
                    }

                    // Example: f0 {5, 12} and f1 {3, 41} give "EDGE-3-5-12-41". Sorting makes the
                    // key independent of which selection came first, while the "*" suffix makes it
                    // depend on whether the two selection colours match.
                    string cas = MakeCaselabel(f0, f1);
                    if ( Sel1Color != Sel2Color )
                    {
                        cas += "*";
                    }
                    // Only f0's two facets are looked up and written. If either lookup returns -1,
                    // nothing is written and act keeps its earlier value.
                    int ix0 = RC.GetSwapIndex(cas, f0[0]);
                    int ix1 = RC.GetSwapIndex(cas, f0[1]);

                    if (ix0 > -1 && ix1 > -1 )
                    {

                        RC.SetA_TO_B(f0[0], ix0);
                        RC.SetA_TO_B(f0[1], ix1);
                        act = "Handled";
                        return;
                    }
                }
                else if (dr == DialogResult.Cancel)
                {
                    act = "Canceled";
                    return;
                }

            }

        }



        /// <summary>
        /// Expects two-element f0 and f1. The four indices are sorted ascending before joining, so
        /// swapping the two edges gives the same label.
        /// </summary>
        static string MakeCaselabel(int[] f0, int[] f1)
        {
            string caselabel = "EDGE";
            int[] ai2 = new int[ f0.Length * 2];
            ai2[0] = f0[0];
            ai2[1] = f0[1];
            ai2[2] = f1[0];
            ai2[3] = f1[1];

            Array.Sort( ai2 );

            foreach (int i in ai2)
            {
                caselabel += "-" + i.ToString();
            }
            return caselabel;
        }


        /// <summary>
        /// Reverses the characters, so "GY" becomes "YG".
        /// </summary>
        static string ReverseStr(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            string reversed = new string(charArray);
            return reversed;
        }






        /// <summary>
        /// Returns each letter of id0 that also occurs in id1, in id0's order; "GOY" and "GRY" give
        /// "GY". A letter repeated in id1 would be added once per repeat, but IdentifyCorner never
        /// repeats a letter.
        /// </summary>
        static string FindTwoCommonLetters(string id0 , string id1)
        {
            char[] i0 = id0.ToCharArray();
            char[] i1 = id1.ToCharArray();
            string common = "";
            foreach (char c in i0)
            {
                foreach(char cx in i1)
                {
                    if (c == cx)
                    {
                        common += cx.ToString();
                    }
                }
            }
            return common;
        }
        /// <summary>
        /// True when a contains each of b's first three characters, in any order; "YRG" against
        /// "GRY" is true. b needs at least three characters, and extra characters in a are ignored.
        /// </summary>
        static bool HasSameLetters(string a, string b)
        {
            return a.Contains(b[0]) && a.Contains(b[1]) && a.Contains(b[2]);

        }

        /// <summary>
        /// Normalises a corner's colour string to one of eight fixed three-letter spellings by set
        /// comparison, so "YGR" becomes "GRY". Checks run in the listed order and the first match
        /// wins. If none matches, the colour string is returned as RC.GetColor gave it.
        /// </summary>
        static string GetCorner(int[] ids)
        {
            string GRY = "GRY";
            string GOY = "GOY";
            string GOW = "GOW";
            string GRW = "GRW";
            string BOY = "BOY";
            string BRY = "BRY";
            string BRW = "BRW";
            string BOW = "BOW";
            string ss = RC.GetColor(ids);

            if (HasSameLetters(ss, GRY))
            {
                ss = GRY;
            }
            else if (HasSameLetters(ss, GOY))
            {
                ss = GOY;
            }
            else if (HasSameLetters(ss, GOW))
            {
                ss = GOW;
            }
            else if (HasSameLetters(ss, GRW))
            {
                ss = GRW;
            }
            else if (HasSameLetters(ss, BOY))
            {
                ss = BOY;
            }
            else if (HasSameLetters(ss, BRY))
            {
                ss = BRY;
            }
            else if (HasSameLetters(ss, BRW))
            {
                ss = BRW;
            }
            else if (HasSameLetters(ss, BOW))
            {
                ss = BOW;
            }

            return ss;
        }

        /// <summary>
        /// IdentifyCorner always puts 'G' first and FindTwoCommonLetters keeps that order, so
        /// twocom[1] is never 'G'. That is why only five letters are tested here. When both
        /// selection colours equal twocom[1], the key is reversed: "GY" with both colours 'Y'
        /// becomes "YG". Each of fid0's three facets is then written to the target the table gives
        /// for that key.
        /// </summary>
        static void SwapCornersStraight( int[] fid0 , string twocom )
        {


            if (twocom[1] == 'Y' && Sel1Color == 'Y' && Sel2Color == 'Y')
            {
                twocom = ReverseStr(twocom);
            }
            else if (twocom[1] == 'W' && Sel1Color == 'W' && Sel2Color == 'W')
            {
                twocom = ReverseStr(twocom);
            }
            else if (twocom[1] == 'O' && Sel1Color == 'O' && Sel2Color == 'O')
            {
                twocom = ReverseStr(twocom);
            }
            else if (twocom[1] == 'B' && Sel1Color == 'B' && Sel2Color == 'B')
            {
                twocom = ReverseStr(twocom);
            }
            else if (twocom[1] == 'R' && Sel1Color == 'R' && Sel2Color == 'R')
            {
                twocom = ReverseStr(twocom);
            }



            int ix0 = RC.GetSwapIndex(twocom, fid0[0]);
            RC.SetA_TO_B(fid0[0], ix0);

            ix0 = RC.GetSwapIndex(twocom, fid0[1]);
            RC.SetA_TO_B(fid0[1], ix0);

            ix0 = RC.GetSwapIndex(twocom, fid0[2]);
            RC.SetA_TO_B(fid0[2], ix0);

            act = "Handled";
        }


        /// <summary>
        /// Searches the ranges from 0-8 up to 45-53 when startG is true, or in reverse otherwise.
        /// It returns the positions in fid0 and fid1 of the first pair that PairOnArea finds
        /// sharing a range, or {-1, -1} when no range holds a facet of both. With fid0 {2, 9, 38},
        /// fid1 {6, 27, 47} and startG true, range 0-8 holds 2 and 6, so the result is {0, 0}.
        /// </summary>
        static int[] FindTwoRuterWithCommonCenter( int[] fid0 , int[] fid1 , bool startG )
        {
            int[] G = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            int[] O = new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
            int[] B = new int[] { 18, 19, 20, 21, 22, 23, 24, 25, 26 };
            int[] R = new int[] { 27, 28, 29, 30, 31, 32, 33, 34, 35 };
            int[] Y = new int[] { 36, 37, 38, 39, 40, 41, 42, 43, 44 };
            int[] W = new int[] { 45, 46, 47, 48, 49, 50, 51, 52, 53 };

            int[] found = new int[] { -1 , -1};

            int x = -1;
            int y = -1;



            if (startG )
            {
                if (PairOnArea(G, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(O, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(B, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(R, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(Y, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(W, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }

            }
            else
            {
                if (PairOnArea(W, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(Y, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(R, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(B, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(O, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }
                else if (PairOnArea(G, fid0, fid1, out x, out y))
                {
                    found[0] = x;
                    found[1] = y;

                    return found;
                }



            }





            return found;


        }



        /// <summary>
        /// Tests position pairs row by row, (0,0), (0,1) and so on up to (2,2), and stops at the
        /// first pair whose two facets both lie in testX. Both arrays need three elements. On
        /// failure x and y are set to -1, since out parameters must be assigned.
        /// </summary>
        static bool PairOnArea(int[] testX, int[] fid0, int[] fid1 , out int x, out int y)
        {
         
            if (testX.Contains(fid0[0]) && testX.Contains(fid1[0]))
            {
                x = 0;
                y = 0;
                return true;
            }
            else if (testX.Contains(fid0[0]) && testX.Contains(fid1[1]) )
            {
                x = 0;
                y = 1;

                return true;
            }
            else if (testX.Contains(fid0[0]) && testX.Contains(fid1[2]) )
            {
                x = 0;
                y = 2;

                return true;
            }
            else if (testX.Contains(fid0[1]) && testX.Contains(fid1[0]) )
            {
                x = 1;
                y = 0;

                return true;
            }
            else if (testX.Contains(fid0[1]) && testX.Contains(fid1[1]) )
            {
                x = 1;
                y = 1;

                return true;
            }
            else if (testX.Contains(fid0[1]) && testX.Contains(fid1[2]) )
            {
                x = 1;
                y = 2;

                return true;
            }
            else if (testX.Contains(fid0[2]) && testX.Contains(fid1[0]) )
            {
                x = 2;
                y = 0;

                return true;
            }
            else if (testX.Contains(fid0[2]) && testX.Contains(fid1[1]) )
            {
                x = 2;
                y = 1;

                return true;
            }
            else if (testX.Contains(fid0[2]) && testX.Contains(fid1[2]) )
            {
                x = 2;
                y = 2;

                return true;
            }


            x = -1;
            y = -1;  
            return false;
        }




        /// <summary>
        /// Returns the position of the first element of f found in t, checking f[0], then f[1],
        /// then f[2], or -1 if none is found.
        /// </summary>
        static int TestIndexArea(int[] t, int[] f)
        {
            if (t.Contains(f[0]))
            {
                return 0;
            }
            else if (t.Contains(f[1]))
            {
                return 1;
            }
            else if (t.Contains(f[2]))
            {
                return 2;
            }
            return -1;
        }

        /// <summary>
        /// True only when both f0 and f1 have a facet in t; i0 and i1 receive those positions, or
        /// -1.
        /// </summary>
        static bool TestArea(int[] t, int[] f0, int[] f1, out int i0, out int i1)
        {
   
             i0 = TestIndexArea(t , f0);
             i1 = TestIndexArea(t , f1);
            if (i0 > -1 && i1 > -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the key "&lt;colour&gt;PageDiagonal" from the first range, in the order 36-44,
        /// 45-53, 0-8, 9-17, 18-26, 27-35, that holds a facet of both corners. It then writes each
        /// of fid0's facets to its table target. When the ids share exactly one letter and each has
        /// three distinct letters, only one range holds facets of both, so the check order does not
        /// change the branch taken. If no range matches, nothing is written and act is untouched.
        /// </summary>
        static void SwapCornerSideDiagonalt(int[] fid0, int[] fid1 , string sid0 , string sid1)
        {
            int[] G = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            int[] O = new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
            int[] B = new int[] { 18, 19, 20, 21, 22, 23, 24, 25, 26 };
            int[] R = new int[] { 27, 28, 29, 30, 31, 32, 33, 34, 35 };
            int[] Y = new int[] { 36, 37, 38, 39, 40, 41, 42, 43, 44 };
            int[] W = new int[] { 45, 46, 47, 48, 49, 50, 51, 52, 53 };

            int i0 = 0;
            int i1 = 0;
            if (TestArea(Y, fid0 , fid1 , out i0 , out i1 )) // If true: Two Ruters on Yellow page
            {
                int ix0 = RC.GetSwapIndex("YellowPageDiagonal", fid0[0]);
                RC.SetA_TO_B(fid0[0], ix0);
                ix0 = RC.GetSwapIndex("YellowPageDiagonal", fid0[1]);
                RC.SetA_TO_B(fid0[1], ix0);
                ix0 = RC.GetSwapIndex("YellowPageDiagonal", fid0[2]);
                RC.SetA_TO_B(fid0[2], ix0);



                act = "Handled";
                return;
            }
            else if (TestArea(W, fid0, fid1, out i1, out i0)) // If true: Two Ruters on White page
            {
                int ix0 = RC.GetSwapIndex("WhitePageDiagonal", fid0[0]);
                RC.SetA_TO_B(fid0[0], ix0);
                ix0 = RC.GetSwapIndex("WhitePageDiagonal", fid0[1]);
                RC.SetA_TO_B(fid0[1], ix0);
                ix0 = RC.GetSwapIndex("WhitePageDiagonal", fid0[2]);
                RC.SetA_TO_B(fid0[2], ix0);

                act = "Handled";
                return;
            }
            else if (TestArea(G, fid0, fid1, out i0, out i1)) // If true: Two Ruters on Green page
            {
                int ix0 = RC.GetSwapIndex("GreenPageDiagonal", fid0[0]);
                RC.SetA_TO_B(fid0[0], ix0);
                ix0 = RC.GetSwapIndex("GreenPageDiagonal", fid0[1]);
                RC.SetA_TO_B(fid0[1], ix0);
                ix0 = RC.GetSwapIndex("GreenPageDiagonal", fid0[2]);
                RC.SetA_TO_B(fid0[2], ix0);

                act = "Handled";
                return;
            }
            else if (TestArea(O, fid0, fid1, out i1, out i0)) // If true: Two Ruters on Orange page
            {
                int ix0 = RC.GetSwapIndex("OrangePageDiagonal", fid0[0]);
                RC.SetA_TO_B(fid0[0], ix0);
                ix0 = RC.GetSwapIndex("OrangePageDiagonal", fid0[1]);
                RC.SetA_TO_B(fid0[1], ix0);
                ix0 = RC.GetSwapIndex("OrangePageDiagonal", fid0[2]);
                RC.SetA_TO_B(fid0[2], ix0);

                act = "Handled";
                return;
            }
            else if (TestArea(B, fid0, fid1, out i0, out i1)) // If true: Two Ruters on Blue page
            {
                int ix0 = RC.GetSwapIndex("BluePageDiagonal", fid0[0]);
                RC.SetA_TO_B(fid0[0], ix0);
                ix0 = RC.GetSwapIndex("BluePageDiagonal", fid0[1]);
                RC.SetA_TO_B(fid0[1], ix0);
                ix0 = RC.GetSwapIndex("BluePageDiagonal", fid0[2]);
                RC.SetA_TO_B(fid0[2], ix0);


                act = "Handled";
                return;
            }
            else if (TestArea(R, fid0, fid1, out i1, out i0)) // If true: Two Ruters on Red page
            {
                int ix0 = RC.GetSwapIndex("RedPageDiagonal", fid0[0]);
                RC.SetA_TO_B(fid0[0], ix0);
                ix0 = RC.GetSwapIndex("RedPageDiagonal", fid0[1]);
                RC.SetA_TO_B(fid0[1], ix0);
                ix0 = RC.GetSwapIndex("RedPageDiagonal", fid0[2]);
                RC.SetA_TO_B(fid0[2], ix0);


                act = "Handled";
                return;

            }
        }

        /// <summary>
        /// Returns the first position in f whose value lies in [a, b], inclusive; {5, 40, 47} with
        /// 36..44 gives 1. Returns -1 if none does.
        /// </summary>
        static int IndexOfF( int[] f , int a , int b )
        {
            int index = -1;
            if ( f[0] >= a && f[0] <= b )
            {
                index = 0;
            }
            else if (f[1] >= a && f[1] <= b)
            {
                index = 1;
            }
            else if (f[2] >= a && f[2] <= b)
            {
                index = 2;
            }
            return index;
        }




        /// <summary>
        /// Finds the pair of positions i, j whose index distance |f0[i] - f1[j]| is closest to n;
        /// the strict &lt; keeps the first pair on ties. With n = 17, f0 {8, 11, 36} and f1 {6, 27,
        /// 47}, 27 - 11 = 16 is off by only 1, so n0 = 1 and n1 = 1. The outputs stay -1 only if
        /// every distance is 100 or more away from n.
        /// </summary>
        static void GetNearestToN( int[] f0 , int[] f1 , int n , out int n0 , out int n1)
        {
            n0 = -1;
            n1 = -1;

            int best = 100;
            int diff = 0;
            for (int i = 0; i < f0.Length ; i++)
            {
                for (int j = 0; j < f1.Length; j++)
                {
                    diff = Math.Abs(n - Math.Abs(f0[i] - f1[j]));
                    if (diff < best)
                    {
                        best = diff;
                        n0 = i;
                        n1 = j;
                    }
                }
            }
        }



        /// <summary>
        /// Only the first corner's facets go through the "CubeDiagonalB" table.
        /// </summary>
        static void SwapCubeDiagonalt(int[] fid)
        {

            RC.SetA_TO_B(fid[0], RC.GetSwapIndex("CubeDiagonalB", fid[0]));
            RC.SetA_TO_B(fid[1], RC.GetSwapIndex("CubeDiagonalB", fid[1]));
            RC.SetA_TO_B(fid[2], RC.GetSwapIndex("CubeDiagonalB", fid[2]));
            act = "Handled";

        }



      /// <summary>
      /// Swaps three facet pairs between the corners. First comes the facet in 36-44 with the other
      /// corner's facet in 45-53. Next is the pair whose distance is nearest 17 according to
      /// GetNearestToN, and last the facet left on each side. If se0 contains 'Y', f0 supplies the
      /// 36-44 facet; otherwise the roles are reversed. Each pair passes through SwapColors, which
      /// maps both indices through GetRuteIndex.
      /// </summary>
      static  void SwapCornerCubeDiagonalt( int[] f0 , int[] f1 , string se0 )
      {
            int n0, n1;
            GetNearestToN(f0, f1, 17 , out n0 , out n1);


            if (se0.Contains('Y'))
            {
                List<int> li0 = new List<int>(f0);
                List<int> li1 = new List<int>(f1);
                // List.Find returns 0 when nothing matches, which is also a valid facet index, so
                // each corner is expected to have one facet in the searched range.
                int f = li0.Find(nx => nx > 35 && nx < 45);
                int t = li1.Find(nx => nx > 44 && nx < 54);

                SwapColors(f, t);


                SwapColors(li0[n0], li1[ n1]);

                // Remove deletes the first equal value. After removing the nearest pair and the
                // f/t facets, one element is left on each side when the three removed values are
                // distinct.
                li0.Remove(li0[n0]);
                li1.Remove(li1[n1]);

                li0.Remove(f);
                li1.Remove(t);

                SwapColors(li0[0], li1[0]);

                return;
            }



                // Mirror of the branch above with the lists swapped. n1 indexes the f1 list and n0
                // the f0 list, so the pair from GetNearestToN still lines up.
                List<int> li01 = new List<int>(f1);
                List<int> li11 = new List<int>(f0);
                int f01 = li01.Find(nx => nx > 35 && nx < 45);
                int t11 = li11.Find(nx => nx > 44 && nx < 54);
                SwapColors(f01, t11);




                SwapColors(li01[n1], li11[n0]);

                li01.Remove(li01[n1]);
                li11.Remove(li11[n0]);

                li01.Remove(f01);
                li11.Remove(t11);

                SwapColors(li01[0], li11[0]);

        }

        /// <summary>
        /// Counts how many of b's first three characters occur in a, so b needs at least three
        /// characters. "GOY" against "GRY" gives 2, and "GOY" against "BRW" gives 0.
        /// </summary>
        static int FindCommonLetters( string a , string b )
        {

            int cnt = 0;

            if (a.Contains(b[0]))
            {
                cnt++;
            }

            if (a.Contains(b[1]))
            {
                cnt++;
            }

            if (a.Contains(b[2]))
            {
                cnt++;
            }



            return cnt;
        }

        /// <summary>
        /// Builds a label from the ranges the three indices touch, appending letters in the fixed
        /// order G, O, B, R, Y, W whatever their order in a; {38, 2, 9} gives "GOY". Two indices in
        /// one range give a shorter label. The non-short-circuit | evaluates every Contains but
        /// yields the same result as ||.
        /// </summary>
        static string IdentifyCorner(int[] a)
        {
     

            int[] G = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            int[] O = new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
            int[] B = new int[] { 18, 19, 20, 21, 22, 23, 24, 25, 26 };
            int[] R = new int[] { 27, 28, 29, 30, 31, 32, 33, 34, 35 };
            int[] Y = new int[] { 36, 37, 38, 39, 40, 41, 42, 43, 44 };
            int[] W = new int[] { 45, 46, 47, 48, 49, 50, 51, 52, 53 };

            string ss = "";
             if ( G.Contains(a[0]) | G.Contains(a[1]) | G.Contains(a[2]) )
            {
                ss = "G";
            }
            if ( O.Contains(a[0]) | O.Contains(a[1]) | O.Contains(a[2]) )
            {
                ss += "O";
            }
            if ( B.Contains(a[0]) | B.Contains(a[1]) | B.Contains(a[2]) )
            {
                ss += "B";
            }
            if ( R.Contains(a[0]) | R.Contains(a[1]) | R.Contains(a[2]) )
            {
                ss += "R";
            }
            if ( Y.Contains(a[0]) | Y.Contains(a[1]) | Y.Contains(a[2]) )
            {
                ss += "Y";
            }
            if ( W.Contains(a[0]) | W.Contains(a[1]) | W.Contains(a[2]) )
            {
                ss += "W";
            }




            return ss;
        }

        /// <summary>
        /// The break leaves only the inner loop, so later rows can overwrite face. The result is the
        /// face shared by the last matching pair, or an empty string.
        /// </summary>
        static string CommonArea( int[] a , int[] b)
        {

            // Stays empty when no pair of facets shares a range.
            string face = "";

                //0-1-2
                //3-4-5
                //6-7-8

                int[] G = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
                int[] O = new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
                int[] B = new int[] { 18, 19, 20, 21, 22, 23, 24, 25, 26 };
                int[] R = new int[] { 27, 28, 29, 30, 31, 32, 33, 34, 35 };
                int[] Y = new int[] { 36, 37, 38, 39, 40, 41, 42, 43, 44 };
                int[] W = new int[] { 45, 46, 47, 48, 49, 50, 51, 52, 53 };

                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        
                            // The ranges are disjoint, so at most one branch matches for a given
                            // pair. Example: a {2, 9, 38} and b {6, 27, 40} set "G" at (0,0), then
                            // "Y" at (2,2), so "Y" is returned.
                            if (G.Contains(a[i]) && G.Contains(b[j]))
                            {
                                face = "G";
                                break;
                            }
                            else if (O.Contains(a[i]) && O.Contains(b[j]))
                            {
                                face = "O";
                                break;
                            }
                            else if (B.Contains(a[i]) && B.Contains(b[j]))
                            {
                                face = "B";
                                break;
                            }
                            else if (R.Contains(a[i]) && R.Contains(b[j]))
                            {
                                face = "R";
                                break;
                            }
                            else if (Y.Contains(a[i]) && Y.Contains(b[j]))
                            {
                                face = "Y";
                                break;
                            } 
                            else if (W.Contains(a[i]) && W.Contains(b[j]))
                            {
                                face = "W";
                                break;
                            }

                    }
                }



            return face;
        }


        /// <summary>
        /// Returns the positions {i, j} of the closest pair of values between a and b, keeping the
        /// first pair on ties; Max minus Min is just the absolute difference. {2, 9, 38} and {6,
        /// 27, 47} give {1, 0}, because 9 and 6 differ by 3. Both arrays need three elements.
        /// </summary>
        static int[] FindClosestInts(int[] a, int[] b)
        {
            int[] a2 = new int[2];
       
            int index0 = -1;
            int index1 = -1;

            int best = 100;
            int diff = 0;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                      diff = Math.Abs(Math.Max(a[i], b[j]) - Math.Min(a[i], b[j]));
                    if (diff < best)
                    {
                        best = diff;
                        index0 = i;
                        index1 = j;
                    }
                }
            }


            a2[0] = index0;
            a2[1] = index1;


            return a2;
        }



    }


}
