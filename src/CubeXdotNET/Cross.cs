/*
 * Builds the white cross on a cube held in a FridrichSolver by placing four white edge pieces one
 * colour at a time. Solve first requires exactly four white stickers on the edge sticker
 * positions. Then, for green, orange, blue and red in that order, it skips a colour whose target
 * stickers already match; otherwise it finds that colour's white edge and hands its position to
 * MoveCross. MoveCross picks one CrossAlgs entry, appends its text to Solution and applies the
 * same entry to the cube, so each later search reads the cube as the earlier moves left it.
 */
namespace CubeXdotNET
{
    /// <summary>
    /// Holds no state of its own; everything it reads or writes is on the FridrichSolver passed in,
    /// namely Cube, Solution and ErrorCode.
    /// </summary>
    public static class Cross
    {
        /// <summary>
        /// Changes Cube only through MoveCross, so Cube and Solution stay in step. With a bad white
        /// count it sets ErrorCode to -1 and returns with nothing else touched. Otherwise ErrorCode
        /// is left as it was, and at most one algorithm is appended per colour, none for a colour
        /// whose target stickers already match.
        /// </summary>
        public static void Solve(FridrichSolver ScrambledCube)
        {
            // total is reused: first it counts white edge stickers, then it is reset before the
            // per-colour steps and bumped when a colour is found already placed.
            int i, total = 0;

            // Walks all 24 entries of Constants.EdgePositions, each an index into Cube, and counts
            // those showing 'w'. For example, a cube with 'w' at 1, 12, 30 and 50 and no other
            // edge white gives total 4.
            for (i = 0; i < 24; i++)
            {
                if (ScrambledCube.Cube[Constants.EdgePositions[i]] == 'w')
                {
                    total++;
                }
            }

            // Exactly four white edge stickers are required; three or five stops the step before
            // any move is recorded. Four alone does not prove that the white pieces carry green,
            // orange, blue and red. A colour with no matching piece simply gets no move in the
            // loops below.
            if (total != 4)
            {
                ScrambledCube.ErrorCode = -1;
                return;
            }

            total = 0;

            // Green step. The solved test does not depend on i, so it is decided on the first
            // pass: if 50 shows 'w' and 7 shows 'g', the loop ends with no move. Otherwise the
            // first EdgePositions entry showing 'w' is taken whose Tools.ConjugateEdge position
            // shows 'g'. That entry goes to MoveCross with code 2.
            for (i = 0; i < 24; i++)
            {
                if (ScrambledCube.Cube[50] == 'w' && ScrambledCube.Cube[7] == 'g')
                {
                    total++;
                    break;
                }
                else if (ScrambledCube.Cube[Constants.EdgePositions[i]] == 'w' && ScrambledCube.Cube[Tools.ConjugateEdge(Constants.EdgePositions[i])] == 'g')
                {
                    // MoveCross both records and applies an algorithm. Breaking right after
                    // matters because the cube has now changed, and continuing the scan would test
                    // later positions against the new state and could add a second green
                    // algorithm.
                    MoveCross(ScrambledCube, 2, Constants.EdgePositions[i]);
                    break;
                }
            }

            // Orange step, the same shape as green, with target 52 showing 'w' and 16 showing 'o',
            // and code 12. It runs on the cube as any green algorithm left it. The search
            // therefore finds the orange edge where that algorithm moved it, not where the
            // scramble put it.
            for (i = 0; i < 24; i++)
            {
                if (ScrambledCube.Cube[52] == 'w' && ScrambledCube.Cube[16] == 'o')
                {
                    total++;
                    break;
                }
                else if (ScrambledCube.Cube[Constants.EdgePositions[i]] == 'w' && ScrambledCube.Cube[Tools.ConjugateEdge(Constants.EdgePositions[i])] == 'o')
                {
                    MoveCross(ScrambledCube, 12, Constants.EdgePositions[i]);
                    break;
                }
            }

            // Blue step: target 48 showing 'w' and 25 showing 'b', code 1. The plain if after a
            // branch that ends in break behaves exactly like the else if used in the earlier
            // steps.
            for (i = 0; i < 24; i++)
            {
                if (ScrambledCube.Cube[48] == 'w' && ScrambledCube.Cube[25] == 'b')
                {
                    total++;
                    break;
                }
                if (ScrambledCube.Cube[Constants.EdgePositions[i]] == 'w' && ScrambledCube.Cube[Tools.ConjugateEdge(Constants.EdgePositions[i])] == 'b')
                {
                    MoveCross(ScrambledCube, 1, Constants.EdgePositions[i]);
                    break;
                }
            }

            // Red step: target 46 showing 'w' and 34 showing 'r', code 4. Being the last statement
            // of Solve, both branches return rather than break. If no red edge is found, the loop
            // runs out and Solve ends with no red move.
            for (i = 0; i < 24; i++)
            {
                if (ScrambledCube.Cube[46] == 'w' && ScrambledCube.Cube[34] == 'r')
                {
                    total++;
                    return;
                }
                if (ScrambledCube.Cube[Constants.EdgePositions[i]] == 'w' && ScrambledCube.Cube[Tools.ConjugateEdge(Constants.EdgePositions[i])] == 'r')
                {
                    MoveCross(ScrambledCube, 4, Constants.EdgePositions[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// Face is one of the codes Solve passes: 2 green, 12 orange, 1 blue, 4 red. WhiteEdge is
        /// the Cube index of that piece's white sticker. Each pair maps to one CrossAlgs index k.
        /// The method appends a space and CrossAlgs[k] to Solution, then calls Tools.RotateCube
        /// with the same k. A Face or WhiteEdge that no case lists changes nothing, because neither
        /// level of switch has a default.
        /// </summary>
        private static void MoveCross(FridrichSolver ScrambledCube, int Face, int WhiteEdge)
        {
            // Each code owns a block of 23 CrossAlgs indices, one per listed white position: 12
            // uses 0 to 22, 2 uses 23 to 45, 1 uses 46 to 68, and 4 uses 69 to 91.
            switch (Face)
            {
                case 2:
                    // Green table. It lists 23 positions. Of the 24 positions used across these
                    // switches, only 50, the white target that Solve tests for green, is absent.
                    // Its cases follow neither index order nor the order shared by the other three
                    // tables, so any edit to CrossAlgs 23 to 45 must be matched case by case.
                    switch (WhiteEdge)
                    {
                        // Worked case: a white sticker at 1 with green beside it appends " " plus
                        // CrossAlgs[23]. An empty Solution thus becomes a leading space followed
                        // by that text, and RotateCube receives 23 as well.
                        case 1:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[23];
                            // The index passed here must equal the one appended just above. If the
                            // two differed, Solution would describe moves other than those applied
                            // to Cube, and the later colour searches would run on a state the
                            // recorded moves do not produce.
                            Tools.RotateCube(ScrambledCube, 1, 23, "");
                            break;

                        case 10:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[25];
                            Tools.RotateCube(ScrambledCube, 1, 25, "");
                            break;

                        case 41:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[24];
                            Tools.RotateCube(ScrambledCube, 1, 24, "");
                            break;

                        case 52:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[41];
                            Tools.RotateCube(ScrambledCube, 1, 41, "");
                            break;

                        case 48:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[43];
                            Tools.RotateCube(ScrambledCube, 1, 43, "");
                            break;

                        case 37:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[26];
                            Tools.RotateCube(ScrambledCube, 1, 26, "");
                            break;

                        case 3:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[38];
                            Tools.RotateCube(ScrambledCube, 1, 38, "");
                            break;

                        case 12:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[32];
                            Tools.RotateCube(ScrambledCube, 1, 32, "");
                            break;

                        case 14:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[33];
                            Tools.RotateCube(ScrambledCube, 1, 33, "");
                            break;

                        case 5:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[31];
                            Tools.RotateCube(ScrambledCube, 1, 31, "");
                            break;

                        case 32:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[37];
                            Tools.RotateCube(ScrambledCube, 1, 37, "");
                            break;

                        case 30:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[36];
                            Tools.RotateCube(ScrambledCube, 1, 36, "");
                            break;

                        case 28:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[29];
                            Tools.RotateCube(ScrambledCube, 1, 29, "");
                            break;

                        case 39:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[28];
                            Tools.RotateCube(ScrambledCube, 1, 28, "");
                            break;

                        case 19:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[27];
                            Tools.RotateCube(ScrambledCube, 1, 27, "");
                            break;

                        case 16:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[40];
                            Tools.RotateCube(ScrambledCube, 1, 40, "");
                            break;

                        case 7:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[39];
                            Tools.RotateCube(ScrambledCube, 1, 39, "");
                            break;

                        case 34:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[44];
                            Tools.RotateCube(ScrambledCube, 1, 44, "");
                            break;

                        case 21:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[34];
                            Tools.RotateCube(ScrambledCube, 1, 34, "");
                            break;

                        case 46:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[45];
                            Tools.RotateCube(ScrambledCube, 1, 45, "");
                            break;

                        case 43:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[30];
                            Tools.RotateCube(ScrambledCube, 1, 30, "");
                            break;

                        case 23:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[35];
                            Tools.RotateCube(ScrambledCube, 1, 35, "");
                            break;

                        case 25:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[42];
                            Tools.RotateCube(ScrambledCube, 1, 42, "");
                            break;
                    }
                    // C# forbids falling through into the next case label, so each outer case ends
                    // with break once its inner switch has run.
                    break;
                case 12:
                    // Orange table, CrossAlgs 0 to 22, omitting its target 52. Blue and red share
                    // its layout. Positions 1, 41, 10, 37, 19, 39, 28, 43, 5, 12, 14, 21, 23, 30,
                    // 32, 3 and 7 take block offsets 0 to 16, and the remaining positions, minus
                    // the table's own target, fill 17 to 22. Example: position 5 gets 8 here, 54
                    // for blue and 77 for red.
                    switch (WhiteEdge)
                    {
                        case 1:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[0];
                            Tools.RotateCube(ScrambledCube, 1, 0, "");
                            break;

                        case 10:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[2];
                            Tools.RotateCube(ScrambledCube, 1, 2, "");
                            break;

                        case 19:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[4];
                            Tools.RotateCube(ScrambledCube, 1, 4, "");
                            break;

                        case 5:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[8];
                            Tools.RotateCube(ScrambledCube, 1, 8, "");
                            break;

                        case 12:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[9];
                            Tools.RotateCube(ScrambledCube, 1, 9, "");
                            break;

                        case 14:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[10];
                            Tools.RotateCube(ScrambledCube, 1, 10, "");
                            break;

                        case 21:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[11];
                            Tools.RotateCube(ScrambledCube, 1, 11, "");
                            break;

                        case 23:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[12];
                            Tools.RotateCube(ScrambledCube, 1, 12, "");
                            break;

                        case 3:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[15];
                            Tools.RotateCube(ScrambledCube, 1, 15, "");
                            break;

                        case 7:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[16];
                            Tools.RotateCube(ScrambledCube, 1, 16, "");
                            break;

                        case 16:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[18];
                            Tools.RotateCube(ScrambledCube, 1, 18, "");
                            break;

                        case 25:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[19];
                            Tools.RotateCube(ScrambledCube, 1, 19, "");
                            break;

                        case 41:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[1];
                            Tools.RotateCube(ScrambledCube, 1, 1, "");
                            break;

                        case 37:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[3];
                            Tools.RotateCube(ScrambledCube, 1, 3, "");
                            break;

                        case 39:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[5];
                            Tools.RotateCube(ScrambledCube, 1, 5, "");
                            break;

                        case 28:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[6];
                            Tools.RotateCube(ScrambledCube, 1, 6, "");
                            break;

                        case 43:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[7];
                            Tools.RotateCube(ScrambledCube, 1, 7, "");
                            break;

                        case 30:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[13];
                            Tools.RotateCube(ScrambledCube, 1, 13, "");
                            break;

                        case 32:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[14];
                            Tools.RotateCube(ScrambledCube, 1, 14, "");
                            break;

                        // Offsets 17 to 22 for orange go to 50, 16, 25, 48, 34 and 46, in that
                        // order.
                        case 50:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[17];
                            Tools.RotateCube(ScrambledCube, 1, 17, "");
                            break;

                        case 48:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[20];
                            Tools.RotateCube(ScrambledCube, 1, 20, "");
                            break;

                        case 34:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[21];
                            Tools.RotateCube(ScrambledCube, 1, 21, "");
                            break;

                        case 46:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[22];
                            Tools.RotateCube(ScrambledCube, 1, 22, "");
                            break;
                    }
                    break;
                case 1:
                    // Blue table, CrossAlgs 46 to 68, omitting its target 48. Compared with
                    // orange, 52 now appears, at 65, which pushes 25 from offset 19 to 20, that
                    // is, to 66.
                    switch (WhiteEdge)
                    {
                        case 1:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[46];
                            Tools.RotateCube(ScrambledCube, 1, 46, "");
                            break;
                        case 10:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[48];
                            Tools.RotateCube(ScrambledCube, 1, 48, "");
                            break;
                        case 19:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[50];
                            Tools.RotateCube(ScrambledCube, 1, 50, "");
                            break;
                        case 5:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[54];
                            Tools.RotateCube(ScrambledCube, 1, 54, "");
                            break;
                        case 12:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[55];
                            Tools.RotateCube(ScrambledCube, 1, 55, "");
                            break;
                        case 14:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[56];
                            Tools.RotateCube(ScrambledCube, 1, 56, "");
                            break;
                        case 21:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[57];
                            Tools.RotateCube(ScrambledCube, 1, 57, "");
                            break;
                        case 23:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[58];
                            Tools.RotateCube(ScrambledCube, 1, 58, "");
                            break;
                        case 3:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[61];
                            Tools.RotateCube(ScrambledCube, 1, 61, "");
                            break;
                        case 7:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[62];
                            Tools.RotateCube(ScrambledCube, 1, 62, "");
                            break;
                        case 16:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[64];
                            Tools.RotateCube(ScrambledCube, 1, 64, "");
                            break;
                        case 25:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[66];
                            Tools.RotateCube(ScrambledCube, 1, 66, "");
                            break;
                        case 41:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[47];
                            Tools.RotateCube(ScrambledCube, 1, 47, "");
                            break;
                        case 37:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[49];
                            Tools.RotateCube(ScrambledCube, 1, 49, "");
                            break;
                        case 39:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[51];
                            Tools.RotateCube(ScrambledCube, 1, 51, "");
                            break;
                        case 28:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[52];
                            Tools.RotateCube(ScrambledCube, 1, 52, "");
                            break;
                        case 43:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[53];
                            Tools.RotateCube(ScrambledCube, 1, 53, "");
                            break;
                        case 30:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[59];
                            Tools.RotateCube(ScrambledCube, 1, 59, "");
                            break;
                        case 32:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[60];
                            Tools.RotateCube(ScrambledCube, 1, 60, "");
                            break;
                        case 50:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[63];
                            Tools.RotateCube(ScrambledCube, 1, 63, "");
                            break;
                        case 52:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[65];
                            Tools.RotateCube(ScrambledCube, 1, 65, "");
                            break;
                        case 34:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[67];
                            Tools.RotateCube(ScrambledCube, 1, 67, "");
                            break;
                        case 46:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[68];
                            Tools.RotateCube(ScrambledCube, 1, 68, "");
                            break;
                    }
                    break;
                case 4:
                    // Red table, CrossAlgs 69 to 91, omitting its target 46. Both 52 and 48 are
                    // listed here, at 88 and 90, so 25 sits at 89 and 34 moves to 91, the highest
                    // index any table uses.
                    switch (WhiteEdge)
                    {
                        case 1:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[69];
                            Tools.RotateCube(ScrambledCube, 1, 69, "");
                            break;
                        case 10:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[71];
                            Tools.RotateCube(ScrambledCube, 1, 71, "");
                            break;
                        case 19:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[73];
                            Tools.RotateCube(ScrambledCube, 1, 73, "");
                            break;
                        case 5:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[77];
                            Tools.RotateCube(ScrambledCube, 1, 77, "");
                            break;
                        case 12:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[78];
                            Tools.RotateCube(ScrambledCube, 1, 78, "");
                            break;
                        case 14:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[79];
                            Tools.RotateCube(ScrambledCube, 1, 79, "");
                            break;
                        case 21:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[80];
                            Tools.RotateCube(ScrambledCube, 1, 80, "");
                            break;
                        case 23:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[81];
                            Tools.RotateCube(ScrambledCube, 1, 81, "");
                            break;
                        case 3:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[84];
                            Tools.RotateCube(ScrambledCube, 1, 84, "");
                            break;
                        case 7:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[85];
                            Tools.RotateCube(ScrambledCube, 1, 85, "");
                            break;
                        case 16:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[87];
                            Tools.RotateCube(ScrambledCube, 1, 87, "");
                            break;
                        case 25:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[89];
                            Tools.RotateCube(ScrambledCube, 1, 89, "");
                            break;
                        case 41:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[70];
                            Tools.RotateCube(ScrambledCube, 1, 70, "");
                            break;
                        case 37:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[72];
                            Tools.RotateCube(ScrambledCube, 1, 72, "");
                            break;
                        case 39:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[74];
                            Tools.RotateCube(ScrambledCube, 1, 74, "");
                            break;
                        case 28:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[75];
                            Tools.RotateCube(ScrambledCube, 1, 75, "");
                            break;
                        case 43:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[76];
                            Tools.RotateCube(ScrambledCube, 1, 76, "");
                            break;
                        case 30:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[82];
                            Tools.RotateCube(ScrambledCube, 1, 82, "");
                            break;
                        case 32:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[83];
                            Tools.RotateCube(ScrambledCube, 1, 83, "");
                            break;
                        case 50:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[86];
                            Tools.RotateCube(ScrambledCube, 1, 86, "");
                            break;
                        case 52:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[88];
                            Tools.RotateCube(ScrambledCube, 1, 88, "");
                            break;
                        case 48:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[90];
                            Tools.RotateCube(ScrambledCube, 1, 90, "");
                            break;
                        case 34:
                            ScrambledCube.Solution += " " + Constants.CrossAlgs[91];
                            Tools.RotateCube(ScrambledCube, 1, 91, "");
                            break;
                    }
                    // After any outer case the method returns. The only effects are the one
                    // Solution append and the one RotateCube call for the matched pair.
                    break;
            }
        }
    }
}
