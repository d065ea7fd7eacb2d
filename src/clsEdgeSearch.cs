/*
 * Extracts the boundary outline of a set of selected triangles as an ordered loop of vertex
 * indices. Each face contributes three edges, and every edge that appears more than once,
 * regardless of direction, is treated as interior and deleted. The remaining edges are chained
 * into Indicies, which stays null when no boundary edge remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VertexShow
{
    public class clsEdgeSearch
    {
        public  List<Edge> List;
        public List<int> Indicies;
        public clsEdgeSearch(ref List<Vertex> verts,  List<Triangle> faces, List<int> selfaces)
        {
            List = new List<Edge>();
            for (int l = 0; l < selfaces.Count; l++)
            {
                var v0 = verts[faces[selfaces[l]].P0];
                var v1 = verts[faces[selfaces[l]].P1];
                // Corners are mapped back through verts.IndexOf, so the stored index is the first
                // position IndexOf matches, which can differ from the triangle's own index.
                var edge = new Edge(verts.IndexOf(v0), verts.IndexOf( v1));
                List.Add(edge);
                v0 = verts[faces[selfaces[l]].P0];
                v1 = verts[faces[selfaces[l]].P2];
                edge = new Edge(verts.IndexOf(v0), verts.IndexOf(v1));
                List.Add(edge);
                v0 = verts[faces[selfaces[l]].P1];
                v1 = verts[faces[selfaces[l]].P2];
                edge = new Edge(verts.IndexOf(v0), verts.IndexOf(v1));
                List.Add(edge);
            }
            // i advances only past a unique edge; after removing all copies, the same i already
            // points at the next edge. For faces (0,1,2) and (2,1,3), both 1-2 edges go, leaving
            // 0-1, 0-2, 2-3 and 1-3.
            for (int i = 0; i < List.Count; )
            {
                int a = List[i].a;
                int b = List[i].b;
                List<Edge> ex = List.FindAll(x => (x.a == a && x.b == b) || (x.a == b && x.b == a));
                if (ex.Count > 1)
                {
                    foreach (Edge e in ex)
                    {
                        List.Remove(e);
                    }
                }
                else
                {
                    i++;
                }
            }

            if (List.Count > 0)
            {
                FindVertexIndicies();
            }
        }
        /// <summary>
        /// Walks from edge to edge, following either end of an unused edge that touches the current
        /// vertex, and stops when no edge touches it. Edges 0-1, 0-2, 2-3, 1-3 give 1, 3, 2, 0, 1.
        /// </summary>
        private void FindVertexIndicies()
        {
            Indicies = new List<int>();
            int n = 0;
            List<Edge> tmplst = List.ToList();
            int an = tmplst[n].b;
            Indicies.Add(an);
            while (tmplst.Count > 0)
            {

                Edge fnd = tmplst.Find(e =>  e.a == an);
                if (fnd != null)
                {
                    an = fnd.b;
                    Indicies.Add(an);
                    tmplst.Remove(fnd);
                    continue;
                }
                else
                {
                    fnd = tmplst.Find(e =>  e.b == an);
                    if (fnd != null)
                    {
                        an = fnd.a;
                        Indicies.Add(an);
                        tmplst.Remove(fnd);
                        continue;
                    }
                    else
                    { 
                        break; 
                    }
                }

            }
            // A closed walk ends back at its start, so the repeated last index is dropped, giving
            // 1, 3, 2, 0 in the example.
            Indicies.RemoveAt(Indicies.Count - 1);
        }
        public class Edge
        {
            public int a;
            public int b;
            public Edge(int n1, int n2)
            {
                a = n1;
                b = n2;
            }
        }
    }
}
