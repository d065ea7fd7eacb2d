namespace VertexShow
{
    /// <summary>
    /// Solves a cyclic tridiagonal system: a, b, c as in Tridiagonal, alpha in the bottom-left
    /// corner and beta in the top-right, by the Sherman-Morrison formula.
    /// </summary>
    internal class Cyclic
    {
        public static double[] Solve(double[] a, double[] b, double[] c, double alpha, double beta, double[] rhs)
        {
            int n = rhs.Length;
            double gamma = -b[0];
            double[] bb = (double[])b.Clone();
            bb[0] = b[0] - gamma;
            bb[n - 1] = b[n - 1] - alpha * beta / gamma;
            double[] x = Tridiagonal.Solve(a, bb, c, rhs);
            double[] u = new double[n];
            u[0] = gamma;
            u[n - 1] = alpha;
            double[] z = Tridiagonal.Solve(a, bb, c, u);
            double fact = (x[0] + beta * x[n - 1] / gamma) / (1.0 + z[0] + beta * z[n - 1] / gamma);
            for (int i = 0; i < n; i++)
            {
                x[i] -= fact * z[i];
            }
            return x;
        }
    }
}
