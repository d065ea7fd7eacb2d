using System.Collections.Generic;

namespace VertexShow
{
    /// <summary>
    /// Collects the directed edges of the selected faces. A face's (P0,P1) edge is removed when it
    /// appears more than once.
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

                // SameEdge compares only the (P0,P1) edge, in one direction. So the other two
                // edges of a face are never removed, and a reversed copy from a neighbour doesn't
                // count as a duplicate.
                List<stEdge>  lse =    edges.FindAll(s => SameEdge(s, t));
               
               
                if(lse.Count>1)
                {
                    foreach(stEdge s in lse)
                    {
                        edges.Remove(s);
                    }
                }



            }









        }

        private bool SameEdge(stEdge e, Triangle t)
        {
            return (e.a == t.P0 && e.b == t.P1);
            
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
