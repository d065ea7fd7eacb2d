/*
 * Keeps a homogeneous point and multiplies it in place by a Matrix3, treating it as a column
 * vector.
 */
namespace VertexShow
{
    /// <summary>
    /// A point in homogeneous coordinates.
    /// </summary>
    public class Point3
    {
        public float x, y, z, w;

        public Point3(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public float X { get { return x; } }
        public float Y { get { return y; } }
        public float Z { get { return z; } }

        /// <summary>
        /// Multiplies the point by the matrix, in place.
        /// </summary>
        public void Transform(Matrix3 m)
        {
            // The old values are copied first because each result row reads all four; overwriting
            // x early would spoil y, z and w.
            float[] p = { x, y, z, w };
            float[] r = new float[4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // r starts at zero. With Scale3(2, 3, 4), the point (1, 1, 1, 1) becomes (2,
                    // 3, 4, 1).
                    r[i] += m.M[i, j] * p[j];
                }
            }
            x = r[0];
            y = r[1];
            z = r[2];
            w = r[3];
        }
    }
}
