using System;

namespace VertexShow
{
    /// <summary>
    /// A mesh point with texture coordinates, a selection flag and the vertex normal the 3D view
    /// lights with. It doubles as a 3D vector in the geometry code.
    /// </summary>
    public class Vertex
    {
        /// <summary>
        /// While true, Equals and GetHashCode compare X, Y and Z; otherwise a vertex equals only
        /// itself.
        /// </summary>
        public static bool UseEqualXYZ = false;

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float u { get; set; }
        public float v { get; set; }
        public bool Selected { get; set; }
        public Vertex Normal { get; private set; }

        public Vertex()
        {
        }

        public Vertex(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vertex(float x, float y, float z, float u, float v) : this(x, y, z)
        {
            this.u = u;
            this.v = v;
        }

        public Vertex(Vertex vt) : this(vt.X, vt.Y, vt.Z, vt.u, vt.v)
        {
            Selected = vt.Selected;
        }

        public static Vertex operator -(Vertex a, Vertex b)
        {
            return new Vertex(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vertex operator +(Vertex a, Vertex b)
        {
            return new Vertex(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vertex operator *(float f, Vertex a)
        {
            return new Vertex(f * a.X, f * a.Y, f * a.Z);
        }

        public static Vertex CrossProduct(Vertex a, Vertex b)
        {
            return new Vertex(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static float DotProduct(Vertex a, Vertex b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static float Distance(Vertex a, Vertex b)
        {
            return (a - b).Length;
        }

        public float DotProduct(Vertex b)
        {
            return DotProduct(this, b);
        }

        public float Length
        {
            get { return (float)Math.Sqrt(DotProduct(this, this)); }
        }

        /// <summary>
        /// Returns a new vertex of length one; this one is left as it is.
        /// </summary>
        public Vertex Normalize()
        {
            float l = Length;
            return new Vertex(X / l, Y / l, Z / l);
        }

        public void AddToNormal(Vertex n)
        {
            Normal = Normal == null ? new Vertex(n) : Normal + n;
        }

        public void SetVertexNormal(Vertex n)
        {
            Normal = new Vertex(n);
        }

        public override bool Equals(object obj)
        {
            if (!UseEqualXYZ)
            {
                return ReferenceEquals(this, obj);
            }
            Vertex o = obj as Vertex;
            return o != null && o.X == X && o.Y == Y && o.Z == Z;
        }

        public override int GetHashCode()
        {
            if (!UseEqualXYZ)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
            }
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 17);
        }
    }
}
