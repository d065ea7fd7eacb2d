using System.Collections.Generic;

namespace VertexShow
{
    public static class VertexFunctions
    {
        /// <summary>
        /// The mean of the vertices.
        /// </summary>
        public static Vertex CenterOfMassOfVertices(ref List<Vertex> verts)
        {
            Vertex c = new Vertex(0, 0, 0);
            foreach (Vertex v in verts)
            {
                c = c + v;
            }
            return (1.0f / verts.Count) * c;
        }

        /// <summary>
        /// Twice the signed area of the polygon in X and Y; negative when it runs clockwise.
        /// </summary>
        public static float Area2(List<Vertex> verts)
        {
            float a = 0;
            for (int i = 0; i < verts.Count; i++)
            {
                Vertex p = verts[i];
                Vertex q = verts[(i + 1) % verts.Count];
                a += p.X * q.Y - q.X * p.Y;
            }
            return a;
        }
    }
}
