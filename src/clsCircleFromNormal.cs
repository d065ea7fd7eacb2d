/*
 * Generates 36 points around origin on a ring spanned by two vectors built with
 * Vertex.CrossProduct from the axis p1 - p2 and the vector p. Each point is origin + p2P *
 * cos(angle) + p2Per * sin(angle), and only these points are stored in lst. Neither vector is
 * normalized, so the ring's extent along each one equals that vector's length.
 */
using System;
using System.Collections.Generic;

namespace VertexShow
{
    public class clsCircleFromNormal
    {
        public List<Vertex> lst;
        public clsCircleFromNormal(Vertex origin, Vertex p1,Vertex p2, Vertex p)
        {
            Vertex[] tri = new Vertex[3];
            lst = new List<Vertex>();
            Vertex v1;
            Vertex tmpVec = p1 - p2;
            Vertex p2P = Vertex.CrossProduct(tmpVec, p);
            Vertex p2Per = Vertex.CrossProduct(tmpVec, p2P);
            double endAngle, incAngle;
            double fullCircle = Math.PI * 2;
            int resolution = 36;
            // With 36 steps, incAngle is 2 * PI / 36, which is about 0.1745 rad or 10 degrees.
            incAngle = (fullCircle) / resolution;

            // Stopping half a step short of the full circle prevents floating-point drift from
            // adding a 37th point at 2 * PI that would repeat the first; the angles run 0, 10,
            // ..., 350 degrees.
            for (endAngle = 0; endAngle < fullCircle - incAngle / 2; endAngle = endAngle + incAngle)
            {
                v1 = new Vertex();
                // All three coordinates use the same cosine and sine weights, so each point lies
                // in the plane through origin spanned by p2P and p2Per.
                v1.X = (origin.X) + (p2P.X * (float)Math.Cos(endAngle)) + (p2Per.X * (float)Math.Sin(endAngle));
                v1.Y = (origin.Y) + (p2P.Y * (float)Math.Cos(endAngle)) + (p2Per.Y * (float)Math.Sin(endAngle));
                v1.Z = (origin.Z) + (p2P.Z * (float)Math.Cos(endAngle)) + (p2Per.Z * (float)Math.Sin(endAngle));
                tri[0] = new Vertex();
                tri[0].X = (p1.X) + (p2P.X * (float)Math.Cos(endAngle)) + (p2Per.X * (float)Math.Sin(endAngle));
                tri[0].Y = (p1.Y) + (p2P.Y * (float)Math.Cos(endAngle)) + (p2Per.Y * (float)Math.Sin(endAngle));
                tri[0].Z = (p1.Z) + (p2P.Z * (float)Math.Cos(endAngle)) + (p2Per.Z * (float)Math.Sin(endAngle));
                tri[1] = new Vertex();
                tri[1] = p1;
                tri[2] = new Vertex();
                tri[2].X = (p1.X) + (p2P.X * (float)Math.Cos(endAngle + incAngle)) + (p2Per.X * (float)Math.Sin(endAngle + incAngle));
                tri[2].Y = (p1.Y) + (p2P.Y * (float)Math.Cos(endAngle + incAngle)) + (p2Per.Y * (float)Math.Sin(endAngle + incAngle));
                tri[2].Z = (p1.Z) + (p2P.Z * (float)Math.Cos(endAngle + incAngle)) + (p2Per.Z * (float)Math.Sin(endAngle + incAngle));
                lst.Add(v1);
            }
        }
    }
}
