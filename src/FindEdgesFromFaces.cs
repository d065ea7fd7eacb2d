using System.Collections.Generic;

namespace VertexShow
{
    /// <summary>
    /// Collects the directed edges of the selected faces. An edge that two faces share, in either
    /// direction, is removed, so the outline's edges stay.
    /// </summary>
    public class FindEdgesFromFaces
    {
      public  List<stEdge> edges;
        public FindEdgesFromFaces(ref List<Vertex> verts, ref List<Triangle> faces, ref List<int> selectedfaces)
        {
            edges = new List<stEdge>();
            foreach(int id in selectedfaces)
            {
                Triangle t = faces[id];

               edges.Add( new stEdge(t.P0, t.P1));
                edges.Add(new stEdge(t.P1, t.P2));
                edges.Add(new stEdge(t.P2, t.P0));
            }

            foreach(int id in selectedfaces)
            {
               Triangle t = faces[id];

                // Each of the face's three edges is looked for in both directions.
                foreach (stEdge e in new[] { new stEdge(t.P0, t.P1), new stEdge(t.P1, t.P2), new stEdge(t.P2, t.P0) })
                {
                    List<stEdge> lse = edges.FindAll(s => SameEdge(s, e));
                    if (lse.Count > 1)
                    {
                        foreach (stEdge s in lse)
                        {
                            edges.Remove(s);
                        }
                    }
                }



            }









        }

        private bool SameEdge(stEdge e, stEdge t)
        {
            return (e.a == t.a && e.b == t.b) || (e.a == t.b && e.b == t.a);
            
        }
        public class stEdge
        {
            public int a;
            public int b;
            public stEdge(int a, int b)
            {
                this.a = a;
                this.b = b;

            }


        }
    }
}
