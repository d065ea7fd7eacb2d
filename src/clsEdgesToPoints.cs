/*
 * Collects the outline vertex indices of selected triangles. Each selected face adds its three
 * directed edges, and any edge found more than once in either direction is deleted as shared. The
 * endpoints of the remaining edges are then gathered without duplicates and returned in
 * vertexindex sorted by ascending vertex index, not in the order the edges are walked.
 */
using System.Collections.Generic;

namespace VertexShow
{
   /// <summary>
   /// finds edges and changes them to points
   /// </summary>
    public class clsEdgesToPoints
    {
        /// <summary>
        /// Edge is a struct, so List.Remove matches by field values, and each Remove deletes the
        /// first edge with the same a and b.
        /// </summary>
        public  struct Edge
        {
            public int a;
            public int b;
        }
        public struct SortItem
        {
            public int index;
            public int v;
        }
        public List<int> vertexindex; //vertecies in rendering order
        public clsEdgesToPoints(enLookFrom lookfrom , List<Vertex> verts, List<Triangle> tri, List<int> selectedfaces )
        {
            List<SortItem> lstSorted = FindEdges(tri, verts, selectedfaces);
             vertexindex = MakePointsFromEdges(lstSorted);
        }

        List<int> MakePointsFromEdges(List<SortItem> edges )
        {
            List<int> lst = new List<int>();
            foreach (SortItem e in edges)
            {
                lst.Add(e.v);
            }
            return lst;
        }

        List<SortItem> FindEdges(List<Triangle> tri  , List<Vertex> verts,List<int> faces)
        {
            List<Edge> edges = new List<Edge>();
            List<SortItem> lstSorted;
            //collect the edges
            for (int l = 0; l < faces.Count; l++)
            {
                var t = tri[faces[l]];
                var v0 = t.P0;
                var v1 = t.P1;
                var v2 = t.P2;
                Edge item = default;
                item.a = v0;
                item.b = v1;
                edges.Add(item);

                item = default;
                item.a = v1;
                item.b = v2;
                edges.Add(item);

                item = default;
                item.a = v2;
                item.b = v0;
                edges.Add(item);
            }

            //finds edges that are two times on the list and delete the inner ones
            for (int l = 0; l < faces.Count; l++)
            {
                var t = tri[faces[l]];
                var v0 = t.P0;
                var v1 = t.P1;
                var v2 = t.P2;
                List<Edge> ex = edges.FindAll(eg => SameEdge(eg, v2, v0));
                if (ex.Count > 1)
                {
                    // ex holds copies of every matching edge, and each Remove deletes one
                    // occurrence, so all copies go, including reversed ones.
                    foreach (Edge e in ex)
                    {
                        edges.Remove(e);
                    }
                }
                ex = edges.FindAll(eg => SameEdge(eg, v1, v2));
                if (ex.Count > 1)
                {
                    foreach (Edge e in ex)
                    {
                        edges.Remove(e);
                    }
                }
                ex = edges.FindAll(eg => SameEdge(eg, v0, v1));
                if (ex.Count > 1)
                {
                    foreach (Edge e in ex)
                    {
                        edges.Remove(e);
                    }
                }

            }

            List<SortItem> lCurve = new List<SortItem>();

            // In the example, the remaining edges (0,1), (2,0), (1,3), (3,2) yield 0, 1, 2, 3; the
            // search by v keeps each vertex once.
            foreach (Edge e in edges)
            {
                SortItem si = default;
                si.index = e.a;
                si.v = e.a;
                int nf = lCurve.FindIndex(sit => sit.v == si.v);
                if (nf == -1)
                {
                    lCurve.Add(si);
                }

                si = default;
                si.index = e.b;
                si.v = e.b;
                nf = lCurve.FindIndex(sit => sit.v == si.v);
                if (nf == -1)
                {
                    lCurve.Add(si);
                }

            }
            // Sorting on index, which equals v, discards edge adjacency.
            lCurve.Sort(SortProc);
            return lCurve;
        }
        //sort
        private int SortProc(SortItem a, SortItem b)
        {
            return a.index.CompareTo(b.index);
        }
    
        private bool SameEdge(Edge e, int a,int b)
        {
            // Direction does not matter: (1,2) and (2,1) count as the same edge.
            return (SameVertex(e.a,a) && SameVertex(e.b,b)) || (SameVertex(e.a, b) && SameVertex(e.b, a));
        }
        private bool SameVertex(int a , int b)
        {
            return a == b;
        }
    }
}
