/*
 * Captures copies of the selected vertices at construction and, on undo, writes their coordinates
 * back to the vertices at those indices, matching copies to indices by a counter in the same
 * order.
 */
using System.Collections.Generic;

namespace VertexShow
{
    public class myUndoRotateAnyAxis : myUndo
    {
        List<Vertex> vts;
        List<int> sel;

        public myUndoRotateAnyAxis(ref List<Vertex> vertices, List<int> sel) : base()
        {
      
            Description = "RotateAnyAxis";
            this.sel = sel;
            vts = new List<Vertex>();
            foreach (int i in sel)
            {
                Vertex vt = vertices[i];
                vts.Add(new Vertex(vt));  //копии
            }

        }

        public override void Undo(ref List<Triangle> triangles, ref List<Vertex> vertices)
        {

            int j = 0;
  
                foreach (int i in sel)
                {
                    vertices[i].X = vts[j].X;
                    vertices[i].Y = vts[j].Y;
                    vertices[i].Z = vts[j].Z;
                    j++;
                }
            vts.Clear();
            // sel is the caller's own list, so the caller sees it emptied.
            sel.Clear();
        }
    }
   
}
