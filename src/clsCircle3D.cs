/*
 * Finds the circle through three points in 3D. It takes the plane normal, builds the perpendicular
 * bisectors of sides P1P2 and P2P3 inside that plane, and intersects them to get the center. The
 * radius is the distance from that center to the first point.
 */
using OpenTK;
using System;

namespace VertexShow
{
    public class clsCircle3D 
    {
        private Vector3 _Center;
        private Vector3 _Normal;

        public float Radius { get; private set; }
        /// <summary>
        /// Returns a new Vertex on each read.
        /// </summary>
        public Vertex Center  { get { return new Vertex( _Center.X,  _Center.Y, _Center.Z); } }

        public clsCircle3D(Vertex po1,Vertex po2,Vertex po3)
        {
            // Mittelpunkt einer Fläche ermitteln

            Vector3 P1 = new Vector3(po1.X, po1.Y, po1.Z );
            Vector3 P2 = new Vector3(po2.X, po2.Y, po2.Z);
            Vector3 P3 = new Vector3(po3.X, po3.Y, po3.Z);

            _Normal = Vector3.Normalize(Vector3.Cross(P2 - P1, P3 - P1));
            Vector3 midpoint1 = (P1 + P2) / 2;
            Vector3 midpoint2 = (P2 + P3) / 2;

            // Crossing a side with the normal gives an in-plane direction perpendicular to that
            // side, which is the bisector direction.
            Vector3 direction1 = Vector3.Cross(P2 - P1, _Normal);
            Vector3 direction2 = Vector3.Cross(P3 - P2, _Normal);

            _Center = IntersectLines(midpoint1, direction1, midpoint2, direction2);
            Radius = Vertex.Distance(Center , new Vertex(P1.X,P1.Y,P1.Z));
        }
        // Calculates the intersection point of two lines. (Not robust to parallel lines.)
        private Vector3 IntersectLines(Vector3 p1, Vector3 d1, Vector3 p2, Vector3 d2)
        {
            Vector3 cross = Vector3.Cross(d1, d2);
            float denominator = cross.LengthSquared;
            // Check for (near) parallelism
            if (denominator < 0.000001f)
            {
                throw new InvalidOperationException("Lines do not intersect.");
            }
            // Uses t1 = ((p2 - p1) x d2) . (d1 x d2) / |d1 x d2|^2. For p1 = (0,0,0), d1 =
            // (1,0,0), p2 = (2,1,0), d2 = (0,1,0), this gives t1 = 2 and the point (2,0,0).
            float t1 = Vector3.Dot(Vector3.Cross(p2 - p1, d2), cross) / denominator;
            return p1 + t1 * d1;
        }
    }
}
