/*
 * Holds one mesh triangle as three indices into a shared vertex list (P0, P1, P2), plus display
 * state such as colour, group and selection, and a cached face normal in _Normal. Most methods
 * take that list by ref and read the three corners from it to compute normals, the centroid, the
 * area, facing, and whether a point lies inside or on the triangle. ComputeNormal and
 * SetVertexNormal fill the cached normal, and AddNormalToVertices and SetVertexNormal push it onto
 * the corner vertices. RotateIndicies cycles the index order through all six orders of the
 * corners, starting from a snapshot taken on its first call.
 */
using OpenTK;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace VertexShow
{
    public class Triangle
    {
      
        public int Index { get; set; }
        /// <summary>
        /// Cached unit face normal; null means not yet computed, and AddNormalToVertices computes
        /// it only while it is null.
        /// </summary>
        public Vertex _Normal=null; 
        public bool Traversed;
      
        /// <summary>
        /// -1 means no snapshot of the corner order has been taken yet; otherwise it holds the
        /// order last applied by RotateIndicies (1 to 6).
        /// </summary>
        private int RotateIndex = -1;
        public int P0{get;set;}
        public int P1 { get; set; }
        public int P2 { get; set; }
      
       
        public Color Color { get; set; }
        public bool Selected{ get; set; }
        public string GroupName{ get; set; }
        public bool UseNormals{ get; set; }
        public int _org_position {get;set;} 
        public bool Delete { get; set; }
        /// <summary>
        /// Snapshot of P0, P1 and P2 taken by the first RotateIndicies call; every later order is
        /// built from these values, not from the current ones.
        /// </summary>
        int p0b,p1b,p2b;

        public Triangle(int p0, int p1, int p2,string group)
        {
          
           
            P0 = p0;
            P1 = p1;
            P2 = p2;
            this.GroupName = group;
        }
        public Triangle(int p0,int p1,int p2,string group,bool selected)
        {
           
            P0 = p0;
            P1= p1;
            P2= p2;
            Selected = selected;
            this.GroupName = group;
        }
        public Triangle(int p0, int p1, int p2, string group, Color Color, bool select=false)
        {
           
            P0 = p0;
            P1 = p1;
            P2 = p2;
            this.GroupName = group;
            this.Color = Color;
            this.Selected = select;
        }
        /// <summary>
        /// Copies only the indices, selection, group, colour, UseNormals and Index, so the copy has
        /// no cached normal and its rotation counter starts at -1.
        /// </summary>
        public Triangle(Triangle t)
        {
          
            P0 = t.P0;
            P1 = t.P1;
            P2 = t.P2;
            this.Selected = t.Selected;
            this.GroupName = t.GroupName;
            this.Color = t.Color;
            this.UseNormals = t.UseNormals;
            this.Index = t.Index;
        }
        /// <summary>
        /// Used only as a counter during rotation
        /// </summary>
        public int RotatedIndiciesIndex { get{
                return RotateIndex;
            }
            set {
                // Setting -1 makes the next RotateIndicies call take a new snapshot of the current
                // order, and any value from 0 up makes that call step on from it.
                RotateIndex = value;
            }
        }
        public void RotateIndicies()
        {
            // The first call saves the current order and goes straight to order 2, which swaps P1
            // and P2; order 1 is the saved order itself.
            if(RotateIndex == -1)
            {
                p0b = P0;
                p1b= P1;
                p2b = P2;
                RotateIndex = 2;
            }
            else
            {
                RotateIndex++;
                // After order 6 it wraps to 1, so six calls in a row visit all six orders and
                // return to the snapshot. For example, with a snapshot of (10, 11, 12), the calls
                // give (10,12,11), (11,10,12), (11,12,10), (12,10,11), (12,11,10), then
                // (10,11,12).
                if(RotateIndex > 6)
                {
                    RotateIndex = 1;
                }
            }
            switch(RotateIndex)
            {
                
                case 1:
                    {
                        P0 = p0b;
                        P1 = p1b;
                        P2 = p2b;
                    }
                    break;
            case 2:
            {
                    P0 = p0b;
                    P1 = p2b;
                    P2 = p1b;
                    }
                    break;
            case 3:
            {
                        P0 = p1b;
                        P1 = p0b;
                        P2 = p2b;
                    }
                    break;
            case 4:
            {
                        P0 = p1b;
                        P1 = p2b;
                        P2 = p0b;
                    }
                    break;


            case 5:
            {
                        P0 = p2b;
                        P1 = p0b;
                        P2 = p1b;
                    }
                    break;

            // Order 6, and also any counter value outside 1 to 5 that was set through
            // RotatedIndiciesIndex.
            default:
            {
                        P0 = p2b;
                        P1 = p1b;
                        P2 = p0b;
                    }
                    break;
            }

        }
        public void AddNormalToVertices(ref List<Vertex> verts)
        {
            // Once _Normal is set it is reused as it is, so it reflects the corner positions at
            // the time it was computed.
            if (_Normal == null)
            {
                ComputeNormal(ref verts);
               
              
            }
            // add the normal to the computing vertices
            verts[P0].AddToNormal(_Normal);
            verts[P1].AddToNormal(_Normal);
            verts[P2].AddToNormal(_Normal);
        }

        /// <summary>
        /// Uses the reversed unit normal from Normal2 rather than the Z-flipped one from
        /// ComputeNormal, caches it, and overwrites the normal on all three corner vertices.
        /// </summary>
        public void  SetVertexNormal(ref List<Vertex> verts)
        {
            _Normal = Normal2(ref verts);
            _Normal.X *= -1;
            _Normal.Y *= -1;
            _Normal.Z *= -1;
            _Normal = _Normal.Normalize();
            verts[P0].SetVertexNormal(_Normal);
            verts[P1].SetVertexNormal(_Normal);
            verts[P2].SetVertexNormal(_Normal);
        }
        public void ComputeNormal(ref List<Vertex> verts)
        {
            Vertex v1 = verts[P0];
            Vertex v2 = verts[P1];
            Vertex v3 = verts[P2];
            Vertex N;
            // Edges from P0 to P1 and from P0 to P2, so the sign follows the winding order;
            // ReverseVertexOrder flips it.
            N = Vertex.CrossProduct(v2 - v1, v3 - v1);
            // Only Z is negated before normalizing, so this normal differs from the ones that
            // Normal2 and NormalNotNormalized return.
            N.Z = -N.Z;
            this._Normal = N.Normalize();
        }
        public static Vertex Normal(Vertex v0, Vertex v1, Vertex v2)
        {
            return (Vertex.CrossProduct(v1 - v0, v2 - v0)).Normalize();
        }

        // Checks to see if a point(x,y) lies within the bounds of the 
        // current triangle using Barycentric coordinates
        public Triangle PointInTriangle(enLookFrom lookfrom, ref List<Vertex> lst, float x, float y)
        {
            // The corners are projected onto a 2D plane chosen by the view: Front uses X and Y,
            // Right uses Z and Y, and Top uses X and Z.
            float x1 = 0, x2 = 0, x3 = 0, y1 = 0, y2 = 0, y3 = 0;
            switch (lookfrom)
            {
                case enLookFrom.Front:
                    x1 = lst[P0].X;
                    y1 = lst[P0].Y;
                    x2 = lst[P1].X;
                    y2 = lst[P1].Y;
                    x3 = lst[P2].X;
                    y3 = lst[P2].Y;
                    break;
                case enLookFrom.Right:
                    x1 = lst[P0].Z;
                    y1 = lst[P0].Y;
                    x2 = lst[P1].Z;
                    y2 = lst[P1].Y;
                    x3 = lst[P2].Z;
                    y3 = lst[P2].Y;
                    break;
                case enLookFrom.Top:
                    x1 = lst[P0].X;
                    y1 = lst[P0].Z;
                    x2 = lst[P1].X;
                    y2 = lst[P1].Z;
                    x3 = lst[P2].X;
                    y3 = lst[P2].Z;
                    break;
                // Bottom and any other view leave all six coordinates at zero, so the denominator
                // below is zero, the lambdas come out NaN or infinite, and the method returns
                // null.
                case enLookFrom.Bottom:
                    break;
                default:
                    break;
            }


            // specify what p is 
            double P1P2 = (y2 - y3) * (x1 - x3) + (x3 - x2) * (y1 - y3);
            // lamb1, lamb2 and lamb3 are the barycentric weights of (x, y) for P0, P1 and P2; all
            // three must lie in [0, 1], so points on an edge count as inside.
            double lamb1 = ((y2 - y3) * (x - x3) + (x3 - x2) * (y - y3)) / P1P2;
            double lamb2 = ((y3 - y1) * (x - x3) + (x1 - x3) * (y - y3)) / P1P2;
            double lamb3 = 1 - lamb1 - lamb2;

            // check if the X , Y is inside 
            if (0 <= lamb1 && lamb1 <= 1 && 0 <= lamb2 && lamb2 <= 1 && 0 <= lamb3 && lamb3 <= 1)
            {
                // Returns the triangle itself on a hit, so callers can test a list of triangles
                // and keep the first result that is not null.
                return this;
            }
            return null;
        }




        public void Rotate(float angle)
        {

        }

        /// <summary>
        /// Finds the normal using the cross product of two eges.
        /// </summary>
        public Vector3 Normal(ref List<Vertex> verts, bool normalize)
        {
            Vector3 v0, v2;
            Vertex V0 = verts[P0];
            Vertex V1 = verts[P1];
            Vertex V2 = verts[P2];
            // the correct way of computing surface normals
            v0 = new Vector3(V0.X, V0.Y, V0.Z);
            Vector3 v1= new Vector3(V1.X, V1.Y, V1.Z);
            v2 = new Vector3(V2.X, V2.Y, V2.Z);
           // The normal's length is twice the triangle's area unless it is normalized; Normalize
           // changes the local struct in place.
           Vector3 N = Vector3.Cross(v1 - v0, v2 - v0);
            if (normalize == true)
            {
                N.Normalize();
            }
           
            return N;
        }
        /// <summary>
        /// Finds the normal using the cross product of two eges.
        /// </summary>
        public Vertex Normal2(ref List<Vertex> verts)
        {
            
            Vertex V0 = verts[P0];
            Vertex V1 = verts[P1];
            Vertex V2 = verts[P2];
            
           
            return Vertex.CrossProduct(V1 - V0, V2 - V0).Normalize();

        }
        /// <summary>
        /// Finds the normal using the cross product of two eges.
        /// </summary>
        public Vertex NormalNotNormalized(ref List<Vertex> verts)
        {
            Vertex V0 = verts[P0];
            Vertex V1 = verts[P1];
            Vertex V2 = verts[P2];
            // the correct way of computing surface normals
           
            return Vertex.CrossProduct(V1 - V0, V2 - V0);

        }
        /// <summary>
        /// Uses only its three arguments and none of this triangle's indices; a negative result
        /// from VertexFunctions.Area2 counts as clockwise.
        /// </summary>
        public bool IsClockWize(Vertex v0,Vertex v1, Vertex v2)
        {
            List<Vertex> lsttri = new List<Vertex>();
           
            lsttri.Add(v0);
            lsttri.Add(v1);
            lsttri.Add(v2);
            var Val = VertexFunctions.Area2(lsttri);
            if (Val < 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Swapping P1 and P2 reverses the winding, which flips the sign of every cross-product
        /// normal computed afterwards.
        /// </summary>
        public void ReverseVertexOrder()
        {
            int Val = P1;
                P1 = P2;
                P2 = Val;
            
        }

        public Vertex Center(ref List<Vertex> verts)
        {
            float x, y, z;
           
            Vertex V0 = verts[P0];
            Vertex V1 = verts[P1];
            Vertex V2 = verts[P2];

            
            // Centroid as the mean of the three corners; for example, (0,0,0), (3,0,0) and (0,3,0)
            // give (1,1,0).
            x = (V0.X + V1.X + V2.X) / 3;
            y = (V0.Y + V1.Y + V2.Y) / 3;
            z = (V0.Z + V1.Z + V2.Z) / 3;


            return new Vertex(x,y,z);
        }
        
        /// <summary>
        /// Float version of the barycentric test. For example, with corners (0,0), (1,0), (0,1) and
        /// point (0.25,0.25), P1P2 = 1, lamb1 = 0.5, lamb2 = 0.25 and lamb3 = 0.25, so the result
        /// is true.
        /// </summary>
        public static bool pointInTriangle(float x1, float y1, float x2, float y2, float x3, float y3, float x, float y)
        {
            float P1P2 = (y2 - y3) * (x1 - x3) + (x3 - x2) * (y1 - y3);
            float lamb1 = ((y2 - y3) * (x - x3) + (x3 - x2) * (y - y3)) / P1P2;
            float lamb2 = ((y3 - y1) * (x - x3) + (x1 - x3) * (y - y3)) / P1P2;
            float lamb3 = 1 - lamb1 - lamb2;

            return 0 <= lamb1 && lamb1 <= 1 && 0 <= lamb2 && lamb2 <= 1 && 0 <= lamb3 && lamb3 <= 1;
        }


        /// <summary>
        /// True when p1 and p2 lie on the same side of line ab, or when either lies on it, because
        /// a zero dot product passes.
        /// </summary>
        private bool SameSide(Vertex p1, Vertex p2, Vertex a, Vertex b)
        {
            Vertex cp1 = Vertex.CrossProduct(b - a, p1 - a);
            
            
            Vertex cp2 = Vertex.CrossProduct(b - a, p2 - a);
            float D =Vertex.DotProduct(cp1, cp2);
           
           
            if (D >= 0)
                return true;
            return false;
        }
        public bool IsNormalFacingFront(ref List<Vertex> verts, Vertex eye)
        {
            Vertex a = verts[P0];
            Vertex b = verts[P1];
            Vertex c = verts[P2];

            // cross(a-b, a-c) equals cross(b-a, c-a), so this is the winding normal, and a
            // negative dot product with eye counts as facing the front.
            float NdotV = Vertex.DotProduct(Vertex.CrossProduct(a - b, a - c), eye);

            if (NdotV < 0)
                return true;
            return false;
        }

        public bool IsNormalFacingFront(ref List<Vertex> verts, OpenTK.Vector3 eye)
        {
            Vertex a = verts[P0];
            Vertex b = verts[P1];
            Vertex c = verts[P2];
            Vertex vEye = new Vertex(eye.X, eye.Y, eye.Z);    

            float NdotV = Vertex.DotProduct(Vertex.CrossProduct(a - b, a - c), vEye);

            // Unlike the Vertex overload, this one returns true for a positive dot product.
            if (NdotV > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Point inside the triangle
        /// </summary>
        /// <param name="p">A point</param>
        /// <param name="a">vertex "a" of the triangle</param>
        /// <param name="b">vertex "b" of the triangle</param>
        /// <param name="c">vertex "c" of the triangle</param>
        /// <returns>returns true if the point is in the triangle</returns>
        public bool PointInTriangle(Vertex p, Vertex a,Vertex b,Vertex c)
        {
            // The point must lie on the same side of each edge as the opposite corner, so points
            // on an edge or at a corner pass.
            if (SameSide(p, a, b, c) && SameSide(p, b, a, c) && SameSide(p, c, a, b))
                return true;

            return false;
        }

        private float dist_Point_to_Plane(Vertex P, Triangle PL, ref List<Vertex> verts)
        {
            float sb, sn, sd;

            // Normal2 is already unit length, so sd is 1 and sb is the signed distance; V is the
            // foot of the perpendicular from P onto the plane.
            Vertex nor = PL.Normal2(ref verts);
            sn = -Vertex.DotProduct(nor, (P - verts[PL.P0]));
            sd = Vertex.DotProduct(nor, nor);
            sb = sn / sd;

            Vertex V = P + sb * nor;

            return (P - V).Length;
        }



        public bool IsPointOnPlaneOfThisTriangle(Vertex P,ref List<Vertex> verts , float presition)
        {
            float Dist = dist_Point_to_Plane(P, this, ref verts);
            // The comparison is strict, so a distance exactly equal to presition is rejected.
            if (Dist < presition )
            {
                return true;
            }
            return false;
        }

        public bool IsPointInThisTriangle(Vertex P, ref List<Vertex> verts)
        {

            // Barycentric test built from dot products: u weights the edge from P0 to P2 and v the
            // edge from P0 to P1, and any part of P off the plane is dropped by the projection.
            Vertex v0 = verts[P2] - verts[P0];
            Vertex v1 = verts[P1] - verts[P0];
            Vertex v2 = P - verts[P0];

            float dot00 = Vertex.DotProduct(v0, v0);
            float dot01 = Vertex.DotProduct(v0, v1);
            float dot02 = Vertex.DotProduct(v0, v2);
            float dot11 = Vertex.DotProduct(v1, v1);
            float dot12 = Vertex.DotProduct(v1, v2);

            float invDenom = 1 / (dot00 * dot11 - dot01 * dot01);
            float u = (dot11 * dot02 - dot01 * dot12) * invDenom;
            float v = (dot00 * dot12 - dot01 * dot02) * invDenom;

            // u + v < 1 is strict, so points on the edge from P1 to P2 fail; for example, P equal
            // to verts[P1] gives u = 0 and v = 1 and returns false, while P equal to verts[P0]
            // returns true.
            if ((u >= 0) && (v >= 0) && (u + v < 1))
                return true;

            return false;
        }
        /// <summary>
        /// Check if a point is inside a 3D triangle
        /// http://stackoverflow.com/questions/128314/how-can-i-test-if-a-point-is-inside-a-3d-triangle-in-3d-space
        /// </summary>
        public static bool IsPointIn3DTriangle(Vertex p, Vertex t0, Vertex t1, Vertex t2)
        {
            Vertex a = t0 - p;
            Vertex b = t1 - p;
            Vertex c = t2 - p;

            // For a point inside, the cross products of the vectors from p to each pair of corners
            // all point the same way; only u·v and u·w are checked.
            Vertex u = Vertex.CrossProduct(b, c);
            Vertex v = Vertex.CrossProduct(c, a);
            Vertex w = Vertex.CrossProduct(a, b);


            if (Vertex.DotProduct(u, v) < 0.0f)
            {
                return false;
            }
            if (Vertex.DotProduct(u, w) < 0.0f)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if a point is on the triangle plane
        /// </summary>
        /// <param name="a">A vertex to check</param>
        public bool IsPointOnPlane(Vertex a, ref List<Vertex> verts)
        {
            Vertex c0 = (verts[P1] - verts[P0]);
            Vertex c1 = (verts[P2] - verts[P1]);
            Vertex c2 = (verts[P0] - verts[P2]);
            Vertex a0 = (a - verts[P0]);
            Vertex a1 = (a - verts[P1]);
            Vertex a2 = (a - verts[P2]);

            Vertex o0 = Vertex.CrossProduct(c0, a0);
            Vertex o1 = Vertex.CrossProduct(c1, a1);
            Vertex o2 = Vertex.CrossProduct(c2, a2);

            // The inside test compares only the X components of the three edge cross products. A
            // triangle whose normal has no X component, such as one lying in the XY plane, fails
            // both branches and returns false.
            if ((o0.X < 0.0) && (o1.X < 0.0) && (o2.X < 0.0))
            {
                Vertex v = verts[P1];
                Vertex rKn = Normal2(ref verts);
                // Within the edges, the point must also be within 0.000001 of the plane along the
                // unit normal, measured from P1.
                return Math.Abs((a - v).DotProduct(rKn)) < 0.000001f;
            }

            if ((o0.X > 0.0) && (o1.X > 0.0) && (o2.X > 0.0))
            {
                Vertex v = verts[P1];
                Vertex rKn = Normal2(ref verts);
                return Math.Abs((a - v).DotProduct(rKn)) < 0.000001f;
            }
            return false;
        }

        /// <summary>
        /// Finds the area of this triangle, according to http://www.mathopenref.com/heronsformula.html
        /// </summary>
        public float HeronsAreaOfTriangle(ref List<Vertex> verts)
        {
            float a = Vertex.Distance(verts[P0], verts[P1]);
            float b = Vertex.Distance(verts[P1], verts[P2]);
            float c = Vertex.Distance(verts[P2], verts[P0]);

            // s is the semi-perimeter; for example, sides 3, 4 and 5 give s = 6 and an area of
            // sqrt(6·3·2·1) = 6. With collinear corners, rounding can push the product below zero,
            // where Math.Sqrt returns NaN.
            float s = (a + b + c) / 2;

            return (float)Math.Sqrt(s * (s - a) * (s - b) * (s - c));
        }

    }
}
