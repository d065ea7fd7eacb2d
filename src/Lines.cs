/*
 * Represents a line by two vertex indices or by two Vertex values; PointDistToLine needs v1 and
 * v2, which only the Vertex constructor sets.
 */
using OpenTK;

namespace VertexShow
{
    public class Lines
    {
        public Vertex v1;
        public Vertex v2;
        public int vi0 { get; set; }
        public int vi1 { get; set; }

        public Lines(int v0, int v1)
        {
            vi0 = v0;
            vi1 = v1;
        }
        public Lines(Vertex v1, Vertex v2)
        {
            this.v1 = v1;
            this.v2 = v2;
        }
        public float PointDistToLine(Vertex p)
        {
            return Vertex.CrossProduct(p - v1, p - v2).Length / (v2 - v1).Length;
        }
    }
}
