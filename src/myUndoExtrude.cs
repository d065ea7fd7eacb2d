/*
 * Undoes an extrusion in one of two ways: with no recorded deleted faces it reverses the vertex
 * order of the faces listed by index, otherwise it reinserts each deleted face, selected, at its
 * stored original position. The base class undo then runs last.
 */
using OpenTK.Platform;
using System.Collections.Generic;

namespace VertexShow
{
    public class myUndoExtrude : myUndoFaces
    {
        public float Length { get; set; }
        public string GroupName { get; set; }
        public List<int> SelectedFaces { get; set; }

        public List<Triangle> DeletedFaces { get; set; } = null;
        public bool SameGroupName { get; set; } = false;
        public myUndoExtrude(List<Triangle> delfaces) : base()
        {
            DeletedFaces = delfaces;
        }
        public override void Undo(ref List<Triangle> triangles, ref List<Vertex> vertices)
        {


            if (DeletedFaces == null)
            {
                foreach (var index in SelectedFaces)
                    triangles[index].ReverseVertexOrder();
            }
            else

            {
                foreach (var triangle in DeletedFaces)
                {
                    triangle.Selected = true;
                    triangles.Insert(triangle._org_position, triangle);
                }
                // Cleared so a repeated undo reinserts nothing.
                DeletedFaces.Clear();
            }
           

            base.Undo(ref triangles, ref vertices);
        }




    }
}
