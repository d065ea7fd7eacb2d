/*
 * Selects and applies one stored algorithm for a cube: F2L_GO turns the values in ecc1 and cc1
 * into a flat index into Constants.F2L_Algs, appends that entry to Cube.Solution and hands the
 * same index to Tools.RotateCube. Both fields must be set before the call.
 */
namespace CubeXdotNET
{
    public static partial class F2L
    {
        private static void F2L_GO(FridrichSolver Cube)
        {
            // The separator is added before either lookup, so an early return still leaves a
            // trailing space in Solution.
            Cube.Solution += " ";

            // Each edge position owns a block of 24 algorithms in F2L_Algs.
            int edgeCase;
            // Sixteen listed values map to blocks 0 to 15; any other value ends the call without
            // appending an algorithm.
            switch (ecc1)
            {
                case 5: edgeCase = 0; break;
                case 12: edgeCase = 1; break;
                case 14: edgeCase = 2; break;
                case 21: edgeCase = 3; break;
                case 23: edgeCase = 4; break;
                case 30: edgeCase = 5; break;
                case 32: edgeCase = 6; break;
                case 3: edgeCase = 7; break;
                case 1: edgeCase = 8; break;
                case 41: edgeCase = 9; break;
                case 10: edgeCase = 10; break;
                case 37: edgeCase = 11; break;
                case 19: edgeCase = 12; break;
                case 39: edgeCase = 13; break;
                case 28: edgeCase = 14; break;
                case 43: edgeCase = 15; break;
                default: return;
            }

            // Position of the corner inside the edge's block.
            int cornerCase;
            // Twenty-four listed values map to slots 0 to 23; an unlisted value ends the call like
            // an unknown edge.
            switch (cc1)
            {
                case 8: cornerCase = 0; break;
                case 15: cornerCase = 1; break;
                case 53: cornerCase = 2; break;
                case 17: cornerCase = 3; break;
                case 24: cornerCase = 4; break;
                case 51: cornerCase = 5; break;
                case 26: cornerCase = 6; break;
                case 33: cornerCase = 7; break;
                case 45: cornerCase = 8; break;
                case 35: cornerCase = 9; break;
                case 6: cornerCase = 10; break;
                case 47: cornerCase = 11; break;
                case 2: cornerCase = 12; break;
                case 38: cornerCase = 13; break;
                case 9: cornerCase = 14; break;
                case 11: cornerCase = 15; break;
                case 36: cornerCase = 16; break;
                case 18: cornerCase = 17; break;
                case 20: cornerCase = 18; break;
                case 42: cornerCase = 19; break;
                case 27: cornerCase = 20; break;
                case 29: cornerCase = 21; break;
                case 44: cornerCase = 22; break;
                case 0: cornerCase = 23; break;
                default: return;
            }

            // The solved pair has no entry, so the table starts one slot early.
            int algIndex = edgeCase * 24 + cornerCase - 1;

            // The solved pair (edge 0, corner 0) gives -1 and stops here.
            if (algIndex < 0) return;

            // For example, ecc1 12 and cc1 15 give 1 * 24 + 1 - 1 = 24; the largest index reached
            // is 15 * 24 + 23 - 1 = 382.
            Cube.Solution += Constants.F2L_Algs[algIndex];
            // Receives the same algIndex that picked the appended text.
            Tools.RotateCube(Cube, 5, algIndex, "");
        }
    }
}
