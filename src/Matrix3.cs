/*
 * Holds a 4x4 grid that Point3.Transform multiplies, row by row, against a column vector.
 */
namespace VertexShow
{
    /// <summary>
    /// A 4x4 transform for Point3.
    /// </summary>
    public class Matrix3
    {
        public float[,] M = new float[4, 4];

        public static Matrix3 Scale3(float sx, float sy, float sz)
        {
            // New grids start all zero, so only the diagonal needs setting.
            Matrix3 m = new Matrix3();
            m.M[0, 0] = sx;
            m.M[1, 1] = sy;
            m.M[2, 2] = sz;
            m.M[3, 3] = 1;
            return m;
        }
    }
}
