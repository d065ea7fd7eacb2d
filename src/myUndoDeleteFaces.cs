/*
 * Puts removed faces back into the triangle list, unselected, after first taking out their
 * replacement faces when the description names the divide operation.
 */
using System.Collections.Generic;

namespace VertexShow
{
    public class myUndoDeleteFaces : myUndo
    {
        List<Triangle> deletedfaces;
        List<Triangle> newfaces;

        public myUndoDeleteFaces(List<Triangle> ls, List<Triangle> newf) : base()
        { 
            
            deletedfaces = ls;
            newfaces = newf;
        }
        public override void Undo(ref List<Triangle> triangles, ref List<Vertex> vertices)
        {
            if (Description == "Divide faces 2")
            {

                foreach (Triangle nf in newfaces)
                {
                    triangles.Remove(nf); //сначала удаляем новые грани
                }

            }
            foreach (Triangle tr in deletedfaces)  //возвращаем удаленную грань
            {
                tr.Selected = false;
                // Added at the list's end, not at former positions.
                triangles.Add(tr);
            }
            // Emptying the list makes a repeated undo add nothing.
            deletedfaces.Clear();
        }
    }



}
