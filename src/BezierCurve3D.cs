/*
 * Evaluates a Bezier curve of any number of control points at evenly spaced parameter values from
 * 0 to 1. The constructor fills a table of factorials, which must exist before any evaluation. The
 * factorials give binomial coefficients, those give Bernstein basis weights, and Bezier3D sums the
 * control points weighted by those values at each sample. The curve degree is b.Length - 1, so
 * factorial throws once there are more than 33 control points.
 */
using System;
using System.Collections.Generic;

namespace VertexShow
{
    public class BezierCurve3D
    {


       /// <summary>
       /// Holds n! for n from 0 to 32; entries beyond the exact range of a double are rounded.
       /// </summary>
       private double[] FactorialLookup ;
        public BezierCurve3D()
        {
             CreateFactorialTable();
        }
        /// <summary>
        /// Only indices 0 through 32 exist in the table, so anything outside that range throws
        /// instead of indexing out of bounds.
        /// </summary>
        private double factorial(int n)
        {
            if (n < 0)
            {
                throw new System.Exception("n is less than 0");
            }

            if (n > 32)
            {
                throw new Exception("n is greater than 32");
            }
            return FactorialLookup[n];
        }
        private void CreateFactorialTable()
        { 
            double[] factorials = new double[33];
            factorials[0]  = 1.0;
            factorials[1]  = 1.0;
            factorials[2]  = 2.0;
            factorials[3]  = 6.0;
            factorials[4]  = 24.0;
            factorials[5]  = 120.0;
            factorials[6]  = 720.0;
            factorials[7]  = 5040.0;
            factorials[8]  = 40320.0;
            factorials[9]  = 362880.0;
            factorials[10] = 3628800.0;
            factorials[11] = 39916800.0;
            factorials[12] = 479001600.0;
            factorials[13] = 6227020800.0;
            factorials[14] = 87178291200.0;
            factorials[15] = 1307674368000.0;
            factorials[16] = 20922789888000.0;
            factorials[17] = 355687428096000.0;
            factorials[18] = 6402373705728000.0;
            factorials[19] = 121645100408832000.0;
            factorials[20] = 2432902008176640000.0;
            factorials[21] = 51090942171709440000.0;
            factorials[22] = 1124000727777607680000.0;
            factorials[23] = 25852016738884976640000.0;
            factorials[24] = 620448401733239409999872.0;
            factorials[25] = 15511210043330986055208960.0;
            factorials[26] = 403291461126605643751305216.0;
            factorials[27] = 10888869450418352160768000512.0;
            factorials[28] = 304888344611713860501201518592.0;
            factorials[29] = 8841761993739701954543616000000.0;
            factorials[30] = 2.6525285981219107863631848E+32;
            factorials[31] = 8.2228386541779224585218528E+33;
            factorials[32] = 2.6313083693369351347766032896E+35;
            FactorialLookup = factorials;
        }
        /// <summary>
        /// Binomial coefficient n! / (i! (n - i)!), for example n = 3, i = 1 gives 6 / (1 * 2) = 3.
        /// </summary>
        private double Ni(int n, int i)
        {
            double ni;
            double a1 = factorial(n);
            double a2 = factorial(i);
            double a3 = factorial(n - i);
            ni = a1 / (a2 * a3);
            return ni;
        }

        /// <summary>
        /// Weight of control point i in a degree-n curve: C(n, i) * t^i * (1 - t)^(n - i), for
        /// example n = 2, i = 1, t = 0.5 gives 2 * 0.5 * 0.5 = 0.5.
        /// </summary>
        private double Bernstein(int n, int i, double t)
        {
            double basis;
            double ti; /* t^i */
            double tni; /* (1 - t)^i */

            // Treats 0^0 as exactly 1, so at t = 0 the first control point gets full weight.
            if (t == 0.0 && i == 0)
                ti = 1.0;
            else
                ti = Math.Pow(t, i);

            // The second factor raises (1 - t) to n - i, and at t = 1 the last point's factor is
            // set to exactly 1.
            if (n == i && t == 1.0)
                tni = 1.0;
            else
                tni = Math.Pow((1 - t), (n - i));

            basis = Ni(n, i) * ti * tni;
            return (basis);
        }


        /// <summary>
        /// b holds the control points; p is a caller-supplied buffer whose length sets the sample
        /// count, and its elements are overwritten before being copied into the returned list.
        /// </summary>
        public List<Vertex> Bezier3D(Vertex[] b, Vertex[] p)
        {
            /* 
             p[i].x = x point
             p[i].y = y point
             p[i].z = z point
             b  = control points
             p  = curved points between 0 and 1
            */

            double t = 0;


            /* Compute points in spline */
            double step;
            // With p.Length = 5, step is 0.25, giving t = 0, 0.25, 0.5, 0.75, 1.
            step = 1.0 / (p.Length - 1);

            for (int i = 0; i < p.Length; i++) // gives us granularity
            {
                // Repeated addition of step can leave t slightly off 1; snapping it makes the last
                // sample fall on the endpoint case in Bernstein.
                if (1.0 - t < 5e-006)
                {
                    t = 1.0;
                }

                // Each sample is an accumulated sum, so it must start from zero.
                p[i].X = p[i].Y = p[i].Z = 0;

                for (int j = 0; j < b.Length; j++) // sums position to all control points 
                {
                    double basis = Bernstein(b.Length - 1, j, t);

                    // The basis weight is narrowed to float to match the Vertex arithmetic.
                    p[i] += ((float)basis * b[j]);
                }

                t += step;
            }
            List<Vertex> lst = new List<Vertex>(p.Length);
            foreach (Vertex ve in p)
            {
                lst.Add(ve);
            }
            return lst;  /* returns points on curve */
        }

    }
}
