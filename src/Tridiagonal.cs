/*
 * Solves a tridiagonal linear system with the Thomas algorithm, a forward elimination sweep
 * followed by back substitution, in O(N) time. a[i] multiplies x[i-1] in row i and c[i] multiplies
 * x[i+1], so a[0] and c[N-1] are never read.
 */
using System;
namespace VertexShow
{
    /// <summary>
    /// Tridiagonal Matrix Solver
    /// http://en.wikipedia.org/wiki/Tridiagonal_matrix_algorithm
    /// </summary>
    internal class Tridiagonal
    {
        // a - The below diagonal
        // b - the Diagonal
        // and c - the above diagonal 
        public static double[] Solve(double[] a, double[] b, double[] c, double[] rhs)
        {
            // All four arrays must have the same length; an empty b throws
            // IndexOutOfRangeException at the check of b[0].
            if (a.Length != b.Length || c.Length != b.Length || rhs.Length != b.Length)
            {
                throw new ArgumentException("Diagonal and rhs vectors must have the same size.");
            }

            // A zero pivot at any step throws instead of dividing; no pivoting is done, so some
            // solvable systems are rejected here.
            if (b[0] == 0) { throw new System.InvalidOperationException("Singular matrix."); }
            ulong N = System.Convert.ToUInt64(rhs.Length);
            double[] x = new double[N];
            double[] c_tick = new double[N];
            double denominator = b[0];

            x[0] = rhs[0] / denominator;

            //  Downsweep - First Loop

            for (ulong i = 1; i < N; i++)
            {
                // c_tick[i] is the upper coefficient of row i-1 divided by that row's pivot, and
                // x[i] holds the eliminated right-hand side until back substitution.
                c_tick[i] = c[i - 1] / denominator;
                // New pivot for row i after eliminating a[i]. For example, b = [2,2], a = [0,1], c
                // = [1,0] and rhs = [3,3] give x0 = 1.5, c_tick1 = 0.5, a pivot of 1.5 and x1 = 1.
                denominator = b[i] - a[i] * c_tick[i];
                if (denominator == 0) { throw new System.InvalidOperationException("Singular matrix."); }
                x[i] = (rhs[i] - a[i] * x[i - 1]) / denominator;
            }

            // Back Substitution - Second Loop
            for (ulong i = 1; i < N; i++)
            {
                // Walks from the second-last row upward; in the example, x0 = 1.5 - 0.5·1 = 1,
                // giving the solution [1, 1].
                x[N - i - 1] -= c_tick[N - i] * x[N - i];
            }

            return x;
        }
    }
}
