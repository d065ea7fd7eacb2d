/*
 * Orders 3D points by their angle around a centre, and also provides cube-data event arguments and
 * a doubly linked node that holds triangulation points. Sorter3D is filled by SetPTS, SetVerts or
 * main, each of which replaces the shared xPts array: points are shifted to a centre, expressed in
 * a plane frame, then given a key in degrees by an Order. Result should only be read after one of
 * those calls, since it sorts xPts by that key. Vec and Pt supply the cross, dot and distance
 * arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Numerics;
using System.Linq.Expressions;
using System.CodeDom;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
using System.Drawing;
using OpenTK.Input;
using System.Runtime.ExceptionServices;



namespace VertexShow
{
    /// <summary>
    /// Hands a RubikCubeString to event handlers; GetColor passes the index straight to GetChar2.
    /// </summary>
    public class SendAllColors : EventArgs
    {
        private RubikCubeString c;
        public SendAllColors(RubikCubeString c)
        {
            this.c = c;
        }
        public RubikCubeString RubikCube { get { return c; } }
        public char2 GetColor(int n) { return c.GetChar2(n); }

    }

    internal class Sorter3D
    {
        /// <summary>
        /// Measures a point's angle around the axis n. pp is the longest of n×I, n×J and n×K, so
        /// for any non-zero n it is never zero; qp is perpendicular to both. Neither is normalised.
        /// </summary>
        public class Order
        {
            private readonly Vec n, pp, qp;
            private readonly Pt c;
            public double x, y;
            public Order(Vec n, Pt c)
            {
                this.c = c;
                this.n = n;
                pp = n.cross(Vec.I).longer(n.cross(Vec.J)).longer(n.cross(Vec.K));
                qp = n.cross(pp);
            }
            /// <summary>
            /// Stores y = n·(r×pp) and x = n·(r×qp) in the public fields for the caller, and
            /// returns their angle in degrees. With n = K the constructor picks pp = (-1,0,0) and
            /// qp = (0,-1,0), so y = r.y and x = -r.x. The point (1,0,0) therefore gets key 180,
            /// and (0,1,0) gets key 90.
            /// </summary>
            public double getKey(Pt r)
            {
                Vec v = Vec.of(r.x, r.y, r.z);
                y = n.dot(v.cross(pp));
                x = n.dot(v.cross(qp));

                return calcAngle(y, x);
            }
        }
        public class Vec
        {
            public static Vec
            I = of(1, 0, 0),
            J = of(0, 1, 0),
            K = of(0, 0, 1);

            public double x, y, z;
            private Vec(double x, double y, double z)
            {
                this.x = x; this.y = y; this.z = z;
            }
            public static Vec of(double x, double y, double z)
            {
                return new Vec(x, y, z);
            }
            public Vec cross(Vec o)
            {
                return of(y * o.z - z * o.y, z * o.x - x * o.z, x * o.y - y * o.x);
            }
            public double dot(Vec o)
            {
                return x * o.x + y * o.y + z * o.z;
            }
            public double dot(Pt o)
            {
                return x * o.x + y * o.y + z * o.z;
            }

            private double len2()
            {
                return dot(this);
            }
            private double len()
            {
                return Math.Sqrt(len2());
            }
            public Vec scale(double s)
            {
                return of(x * s, y * s, z * s);
            }
            /// <summary>
            /// Divides by the length, so a zero vector yields NaN components instead of throwing.
            /// </summary>
            public Vec unit()
            {
                return scale(1 / len());
            }
            /// <summary>
            /// On equal squared lengths this returns o, which decides the tie in Order's
            /// constructor.
            /// </summary>
            public Vec longer(Vec o)
            {
                return len2() > o.len2() ? this : o;
            }
            public string toString()
            {
                return string.Format("[{0:F3},{1:F3},{2:F3}]", x, y, z);
            }
        }
        public class Pt
        {
            public static Pt O = of(0, 0, 0);
            public double x, y, z;
            public double sortkey;
            public int SelectedID;

            public Pt(double x, double y, double z)
            {
                this.x = x; this.y = y; this.z = z;
            }
            public static Pt of(double x, double y, double z)
            {
                return new Pt(x, y, z);
            }
            public Pt plus(Vec o)
            {
                return of(x + o.x, y + o.y, z + o.z);
            }
            public Pt plus(Pt o)
            {
                return of(x + o.x, y + o.y, z + o.z);
            }
            public Vec minus(Pt o)
            {
                return Vec.of(x - o.x, y - o.y, z - o.z);
            }
            public string toString()
            {
                return string.Format("({0:F3},{1:F3},{2:F3})", x, y, z);
            }
            public double Dist(Pt v2)
            {
                return Math.Sqrt((x - v2.x)
                     * (x - v2.x) + (y - v2.y) * (y - v2.y)
                    + (z - v2.z) * (z - v2.z));
            }


        }

        private Pt[] xPts;
        private static double approxAtan2(double y, double x)
        {
            int ofs = 0;
            if (y < 0.0)
            {
                x = -x;
                y = -y;
                ofs |= 4;
            }
            if (x <= 0.0)
            {
                var t = x;
                x = y;
                y = -t;
                ofs |= 2;
            }
            if (x <= y)
            {
                var t = y - x;
                x = y + x;
                y = t;
                ofs |= 1;
            }
            return ofs + y / x;
        }
        /// <summary>
        /// Shifts negative Atan2 results by 360, so keys lie in 0 up to 360; theta = -π/2 gives
        /// 270.
        /// </summary>
        private static double calcAngle(double y, double x)
        {
            double theta = Math.Atan2(y, x);
            return theta < 0.0
                ? 360.0 + (theta * 180.0 / Math.PI)
                : theta * 180.0 / Math.PI;
        }
        /// <summary>
        /// Returns false as soon as another non-null point lies closer than mindist; p itself is
        /// skipped by reference, so a partly filled array works.
        /// </summary>
        private bool longerfromtheothers(Pt[] ps, Pt p, double mindist)
        {
            foreach (Pt op in ps)
            {
                if (op != null)
                    if (op != p)
                        if (op.Dist(p) < mindist)
                            return false;
            }
            return true;
        }
        /// <summary>
        /// Expresses the vertices listed in sel relative to cent, in a frame whose third axis is
        /// norm, and stores them with their keys. Duplicate indices in sel give duplicate points.
        /// </summary>
        public void SetPTS(ref List<Vertex> vertices, List<int> sel, Vertex norm, Vertex cent)
        {
            Pt[] selPts = new Pt[sel.Count];
            int counter = 0;
            foreach (var i in sel)
            {
                selPts[counter] = Pt.of(vertices[i].X, vertices[i].Y, vertices[i].Z);
                selPts[counter].SelectedID = i;
                counter++;
            }


            Vec n = Vec.of(norm.X, norm.Y, norm.Z);
            Pt o = Pt.of(cent.X, cent.Y, cent.Z);
            // J×n is zero when the normal is parallel to the Y axis; I×n is the longer one then.
            Vec pp = Vec.J.cross(n).longer(Vec.I.cross(n)).unit();
            Vec qq = n.cross(pp).unit();
            Vec nn = n.unit();
            // Dotting with pp, qq and nn gives a point's coordinates in that orthonormal frame,
            // relative to the centre, where the normal is the Z axis.
            xPts = new Pt[sel.Count];
            // The frame already puts the normal on Z, so the angle is taken around K rather than
            // around norm.
            Order zord = new Order(Vec.K, o);
            for (int i = 0; i < sel.Count; i++)
            {
                xPts[i] = Pt.of(pp.dot(selPts[i].minus(o)),
                                      qq.dot(selPts[i].minus(o)),
                                              nn.dot(selPts[i].minus(o)));

                xPts[i].sortkey = zord.getKey(xPts[i]);
                xPts[i].SelectedID = selPts[i].SelectedID;
                // For K, Order's plane values are (-x, y), so the stored point is mirrored in x
                // and keeps its z.
                xPts[i].x = zord.x;
                xPts[i].y = zord.y;
            }


        }
        /// <summary>
        /// Works like SetPTS over every vertex, centred on their centre of mass, with the normal
        /// fixed at +Z.
        /// </summary>
        public void SetVerts(ref List<Vertex> verts)
        {
            Vertex CoM = VertexFunctions.CenterOfMassOfVertices(ref verts);
            Pt[] tmpPts = new Pt[verts.Count];
            int counter = 0;
            foreach (Vertex v in verts)
            {
                tmpPts[counter] = Pt.of(v.X, v.Y, v.Z);
                tmpPts[counter].SelectedID = (int)v.v;

                counter++;
            }

            Vec n = Vec.of(0, 0, 1);
            Pt o = Pt.of(CoM.X, CoM.Y, CoM.Z);
            Vec pp = Vec.J.cross(n).unit();
            Vec qq = n.cross(pp).unit();
            Vec nn = n.unit();
            // r1 to r3 are the rows of the matrix with columns pp, qq and nn. With n = +Z these
            // are I, J and K, so points are only shifted by the centre of mass.
            Vec r1 = Vec.of(pp.x, qq.x, nn.x);
            Vec r2 = Vec.of(pp.y, qq.y, nn.y);
            Vec r3 = Vec.of(pp.z, qq.z, nn.z);
            xPts = new Pt[verts.Count];
            Order zord = new Order(n, o);
            for (int i = 0; i < verts.Count; i++)
            {
                xPts[i] = Pt.of(r1.dot(tmpPts[i].minus(o)),
                                      r2.dot(tmpPts[i].minus(o)),
                                              r3.dot(tmpPts[i].minus(o)));

                xPts[i].sortkey = zord.getKey(xPts[i]);
                xPts[i].SelectedID = tmpPts[i].SelectedID;
                xPts[i].x = zord.x;
                xPts[i].y = zord.y;
            }
        }
        /// <summary>
        /// Builds a test set of 30 points in the z = 0 plane instead of using vertices.
        /// </summary>
        public void main()
        {
            DateTime n = DateTime.Now;
            Random random = new Random((int)n.Ticks & 0xffff);
            int pcount = 30;
            Pt[] pts = new Pt[pcount];
            for (int i = 0; i < pcount;)
            {
                // Next(-25, 25) returns -25 to 24, so r runs from -249 to 241 in steps of 10. A
                // negative r places the point opposite the angle th.
                double r = 1.0 + 10 * random.Next(-25, 25);
                double th = i * (2 * Math.PI / pcount);
                pts[i] = Pt.of(r * Math.Cos(th), r * Math.Sin(th), 0);
                // A point closer than 60 to an earlier one is redrawn at the same angle, and i
                // advances only on acceptance.
                if (longerfromtheothers(pts, pts[i], 60))
                    i++;
            }
            Vec n0 = Vec.of(0, 0, -1);
            Vec pp = Vec.J.cross(n0).unit();
            Vec qq = n0.cross(pp).unit();
            Vec nn = n0.unit();
            // For n0 = -Z the frame is -I, J, -K, so r1 to r3 map (x, y, z) to (-x, y, -z).
            Vec r1 = Vec.of(pp.x, qq.x, nn.x);
            Vec r2 = Vec.of(pp.y, qq.y, nn.y);
            Vec r3 = Vec.of(pp.z, qq.z, nn.z);

            Pt o = Pt.of(0, 0, 0);
            Vec a = o.minus(Pt.O);
            xPts = new Pt[pcount];
            Order zord = new Order(n0, o);
            for (int i = 0; i < pcount; i++)
            {
                xPts[i] = Pt.of(r1.dot(pts[i]),
                                      r2.dot(pts[i]),
                                              r3.dot(pts[i]))
                    .plus(a);
                xPts[i].sortkey = zord.getKey(xPts[i]);
            }
        }
        /// <summary>
        /// Returns a new list in ascending key order, with equal keys kept in array order. Reading
        /// it before any setter runs throws, because xPts is still null.
        /// </summary>
        public List<Pt> Result
        {
            get
            {
                return xPts.OrderBy(n => n.sortkey).ToList();
            }
        }
    }
    public class TriangleIntersectLine
    {
        public TriangleIntersectLine()
        {

        }
    }

    public class AdvancingFrontNode
    {
        public AdvancingFrontNode Next;
        public AdvancingFrontNode Prev;
        public double Value;

        public TriangulationPoint Point;
        public DelaunayTriangle Triangle;

        /// <summary>
        /// Value copies point.X once, so it does not follow later changes to the point.
        /// </summary>
        public AdvancingFrontNode(TriangulationPoint point)
        {
            this.Point = point;
            this.Value = point.X;
        }

        public bool HasNext { get { return Next != null; } }
        public bool HasPrev { get { return Prev != null; } }
    }
}
