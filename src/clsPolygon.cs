using System.Collections.Generic;
using System.Drawing;

namespace VertexShow
{
    /// <summary>
    /// A polygon clicked in a view, triangulated by ear clipping. Its triangles hold indices into
    /// its own verts, as clsAddTrianglesFromPolygon expects, and face the viewer.
    /// </summary>
    public class clsPolygon
    {
        public string Name;
        public List<Vertex> verts = new List<Vertex>();
        public List<Triangle> triangles = new List<Triangle>();

        /// <summary>
        /// Screen x and y map to the model axes the view shows, as Triangle.PointInTriangle reads
        /// them; the unseen axis is 0. u and v are the points' place in their bounding box.
        /// </summary>
        public clsPolygon(string name, enLookFrom look, List<PointF> points)
        {
            Name = name;
            float minx = float.MaxValue, miny = float.MaxValue, maxx = float.MinValue, maxy = float.MinValue;
            foreach (PointF p in points)
            {
                minx = System.Math.Min(minx, p.X);
                miny = System.Math.Min(miny, p.Y);
                maxx = System.Math.Max(maxx, p.X);
                maxy = System.Math.Max(maxy, p.Y);
            }
            List<Vertex> flat = new List<Vertex>();
            foreach (PointF p in points)
            {
                float u = maxx > minx ? (p.X - minx) / (maxx - minx) : 0;
                float v = maxy > miny ? (p.Y - miny) / (maxy - miny) : 0;
                switch (look)
                {
                    case enLookFrom.Right:
                        verts.Add(new Vertex(0, p.Y, p.X, u, v));
                        break;
                    case enLookFrom.Top:
                        verts.Add(new Vertex(p.X, 0, p.Y, u, v));
                        break;
                    default:
                        verts.Add(new Vertex(p.X, p.Y, 0, u, v));
                        break;
                }
                flat.Add(new Vertex(p.X, p.Y, 0));
            }
            Triangulate(flat);
        }

        /// <summary>
        /// Ear clipping on the screen points. The polygon is walked clockwise (negative Area2), so
        /// every triangle's normal points toward the viewer.
        /// </summary>
        private void Triangulate(List<Vertex> flat)
        {
            List<int> idx = new List<int>();
            for (int i = 0; i < flat.Count; i++)
            {
                idx.Add(i);
            }
            if (VertexFunctions.Area2(flat) > 0)
            {
                idx.Reverse();
            }
            while (idx.Count >= 3)
            {
                bool clipped = false;
                for (int i = 0; i < idx.Count && !clipped; i++)
                {
                    int a = idx[(i + idx.Count - 1) % idx.Count], b = idx[i], c = idx[(i + 1) % idx.Count];
                    if (VertexFunctions.Area2(new List<Vertex> { flat[a], flat[b], flat[c] }) >= 0)
                    {
                        continue;
                    }
                    bool empty = true;
                    foreach (int k in idx)
                    {
                        if (k != a && k != b && k != c && Triangle.pointInTriangle(flat[a].X, flat[a].Y, flat[b].X, flat[b].Y, flat[c].X, flat[c].Y, flat[k].X, flat[k].Y))
                        {
                            empty = false;
                        }
                    }
                    if (empty)
                    {
                        triangles.Add(new Triangle(a, b, c, Name));
                        idx.RemoveAt(i);
                        clipped = true;
                    }
                }
                if (!clipped)
                {
                    break;
                }
            }
        }
    }
}
