/*
 * Computes the control points of a closed, piecewise cubic Bezier curve that passes through the
 * given knots. It builds a cyclic tridiagonal system with 1, 4, 1 on every row and solves it
 * separately for X and Y with Cyclic.Solve. The solutions become the first control points, and the
 * second ones are their reflections through each knot.
 */
using System.Drawing;


namespace VertexShow
{
   /// <summary>
   /// computes the control points of a closed bezier curve through dots
   /// </summary>
    class ClosedBezierSpline
    {
        public static void GetCurveControlPoints(Point[] knots, out PointF[] firstControlPoints,
            out PointF[] secondControlPoints)
        {
            int length = knots.Length;

            // Fewer than three knots cannot form a closed curve, so both outputs are empty arrays.
            if (length <= 2)
            {
                firstControlPoints = new PointF[0];
                secondControlPoints = new PointF[0];
                return;
            }

            double[] lower = new double[length];
            double[] diag = new double[length];
            double[] upper = new double[length];

            for (int i = 0; i < length; ++i)
            {
                lower[i] = 1;
                diag[i] = 4;
                upper[i] = 1;
            }

            var results = new double[length];
            for (int i = 0; i < length; ++i)
            {
                // The last knot pairs with knot 0, which closes the curve; each right-hand side is
                // 4 * K[i] + 2 * K[next].
                var next = i == length - 1 ? 0 : i + 1;
                results[i] = 4 * knots[i].X + 2 * knots[next].X;
            }

            var xpoints = Cyclic.Solve(lower, diag, upper, 1, 1, results);

            for (int i = 0; i < length; ++i)
            {
                var next = i == length - 1 ? 0 : i + 1;
                // The results array is refilled for Y only after the X solve has returned, and the
                // same coefficient arrays are used again.
                results[i] = 4 * knots[i].Y + 2 * knots[next].Y;
            }

            var ypoints = Cyclic.Solve(lower, diag, upper, 1, 1, results);

            firstControlPoints = new PointF[length];
            secondControlPoints = new PointF[length];

            for (int i = 0; i < knots.Length; ++i)
            {
                firstControlPoints[i] = new PointF((float)xpoints[i], (float)ypoints[i]);

                // Mirrors the first control point through the knot, for example knot (10, 0) with
                // first point (12, 3) gives (8, -3), so the tangent direction matches on both
                // sides of the knot.
                secondControlPoints[i] = new PointF(
                    (float)(2 * knots[i].X - xpoints[i]),
                    (float)(2 * knots[i].Y - ypoints[i])
                    );
            }

        }

    }

}
