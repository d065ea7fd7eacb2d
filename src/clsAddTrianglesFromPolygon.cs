/*
 * Merges a polygon's own vertices and triangles into the shared scene lists. Triangle indices are
 * shifted by the previous vertex count, marked selected, tagged with the polygon name, and their
 * new face positions are recorded in selectedFaces. Afterwards, any triangle referencing a vertex
 * outside the list is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace VertexShow
{
    public class clsAddTrianglesFromPolygon
    {
        public List<int> selectedFaces;
        public clsAddTrianglesFromPolygon(enLookFrom look, ref List<Vertex> vertices, ref List<Triangle> triangles, ref clsPolygon p)
        {
            List<Vertex> polyvertices = p.verts;
            List<Triangle> polytriangles = p.triangles;
            selectedFaces = new List<int>();
            if (polytriangles.Count > 0)
            {
                // The offset is the old vertex count; with 100 existing vertices, polygon triangle
                // (0, 1, 2) becomes (100, 101, 102).
                int st = vertices.Count;
                int firstNewFace = triangles.Count;
                selectedFaces.Clear();
                int cnt = 0;
                foreach (Triangle t in polytriangles)
                {
                    // This changes the polygon's own triangle objects, which are then added to the
                    // scene list, so adding the same polygon again would shift them a second time.
                    t.P0 = t.P0 + st;
                    t.P1 = t.P1 + st;
                    t.P2 = t.P2 + st;
                    t.Selected = true;
                    t.GroupName = p.Name;
                    selectedFaces.Add(firstNewFace + cnt++);
                }
                vertices.AddRange(polyvertices);
                triangles.AddRange(polytriangles);

                st = vertices.Count;
                List<int> remove = new List<int>();
                // Collects triangles whose indices fall outside the range 0 to the last vertex.
                for (int i = 0; i < triangles.Count; i++)
                {
                    var t = triangles[i];
                    if (t.P0 < 0 || t.P0 >= st || t.P1 < 0 || t.P1 >= st || t.P2 < 0 || t.P2 >= st)
                    {
                        remove.Add(i);
                    }
                }
                if (remove.Count > 0)
                {
                    // Removing from the highest index down keeps the lower indices still waiting
                    // in remove valid.
                    remove.Sort();
                    remove.Reverse();
                    foreach (int item in remove)
                    {
                        triangles.RemoveAt(item);
                    }
                }
            }
        }
    }
}
