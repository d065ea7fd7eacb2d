/*
 * Keeps a stack of undo records that raises an event on each push and pop, plus records that
 * restore the caller's triangle and vertex lists, which are passed by ref. myUndoFaces cuts both
 * lists back to counts saved earlier, then drops triangles whose corners point past the remaining
 * vertices. myUndoMove subtracts a saved offset from listed vertices in one of three ways: along a
 * scaled direction, on all three axes, or on the two axes seen from a view.
 */
using OpenTK;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VertexShow
{
    public class MyStack : Stack<myUndo>
    {
        public class myEvent : EventArgs
        {
            public string desc;

            public myEvent(string desc)
            {
                this.desc = desc;
            }
        }
        public event EventHandler NewPush;
        public event EventHandler NewPop;
        public MyStack() : base()
        { }
        public void MyPush(myUndo undo)
        {
            Push(undo);
            if (NewPush != null)
            {
                // Subscribers get a myEvent carrying the record's Description, while NewPop passes
                // null args, so handlers cannot assume a myEvent.
                NewPush(this, new myEvent(undo.Description));
            }
        }
        public myUndo MyPop()
        {
            if (NewPop != null)
            {
                NewPop(this, null);
            }
            // The event fires before Pop, so it is raised even on an empty stack, where Pop then
            // throws InvalidOperationException.
            return Pop();
        }
    }

    public class myUndo
    {
        public string Description { get; set; }
        public myUndo()
        { }

        public virtual void Undo(ref List<Triangle> triangles, ref List<Vertex> vertices)
        {
        }
    }


    public class myUndoFaces : myUndo
    {
        public int verts { get; set; }
        public int faces { get; set; }

        public myUndoFaces() : base()
        { }

        /// <summary>
        /// verts and faces are the list counts to return to, so they must be taken before the edit
        /// this record undoes.
        /// </summary>
        public myUndoFaces(string description, int verts, int faces) : base()
        {
            this.verts = verts;
            this.faces = faces;
            Description = description;
        }

        public override void Undo(ref List<Triangle> triangles, ref List<Vertex> vertices)
        {
            base.Undo(ref triangles, ref vertices);
            // Removes from the end until the count equals faces; for example, 10 triangles with
            // faces 7 lose three, and a count at or below faces loses none.
            for (int i = triangles.Count; i > faces; i--)
            {
                triangles.RemoveAt(triangles.Count - 1);
            }
            for (int i = vertices.Count; i > verts; i--)
            {
                vertices.RemoveAt(vertices.Count - 1);
            }
            // Collects the positions of triangles that reference a vertex index no longer present
            // after the truncation above.
            List<int> remove = new List<int>();
            foreach (Triangle T in triangles)
            {
                if (T.P0 >= vertices.Count || T.P1 >= vertices.Count || T.P2 >= vertices.Count)
                {
                    remove.Add(triangles.IndexOf(T));
                }
            }
            // Removing the highest positions first keeps the lower collected positions valid,
            // since RemoveAt shifts only later items.
            remove.Reverse();
            foreach (int id in remove)
            {
                if (id < triangles.Count)
                    triangles.RemoveAt(id);
            }
        }
    }

    public class myUndoMove : myUndo
    {
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
        public float dist { get; set; }
        public bool MoveAlongDirection { get; set; }
        public bool MoveAll { get; set; }
        public enLookFrom lookfrom { get; set; }
        public bool MoveX { get; set; }
        public bool MoveY { get; set; }
        public bool MoveZ { get; set; }

        /// <summary>
        /// Indices into the vertices list of the vertices that were moved.
        /// </summary>
        public List<int> vertsIds;

        public myUndoMove(string description) : base()
        {
            Description = description;

            MoveAlongDirection = false;
            MoveAll = false;
        }

        public override void Undo(ref List<Triangle> triangles, ref List<Vertex> vertices)
        {
            try
            {
                // x, y and z hold a direction scaled by dist; with direction (0, 1, 0) and dist 2,
                // each listed vertex's Y drops by 2.
                if (MoveAlongDirection)
                {
                    foreach (int vi in vertsIds)
                    {
                        vertices[vi].X -= x * dist;
                        vertices[vi].Y -= y * dist;
                        vertices[vi].Z -= z * dist;
                    }
                }
                else
                {
                    if (MoveAll)
                    {
                        foreach (int vi in vertsIds)
                        {
                            vertices[vi].X -= x;
                            vertices[vi].Y -= y;
                            vertices[vi].Z -= z;
                        }
                    }
                    else
                    {
                        // x and y are the horizontal and vertical view offsets: the Right view
                        // maps x to Z, the Top view maps y to Z, and MoveX, MoveY and MoveZ select
                        // which axes revert.
                        switch (lookfrom)
                        {
                            case enLookFrom.Front:
                                foreach (int vi in vertsIds)
                                {
                                    if (MoveX) { vertices[vi].X -= x; }
                                    if (MoveY) { vertices[vi].Y -= y; }
                                }
                                break;
                            case enLookFrom.Right:
                                foreach (int vi in vertsIds)
                                {
                                    if (MoveZ) { vertices[vi].Z -= x; }
                                    if (MoveY) { vertices[vi].Y -= y; }
                                }
                                break;
                            case enLookFrom.Top:
                                foreach (int vi in vertsIds)
                                {
                                    if (MoveX) { vertices[vi].X -= x; }
                                    if (MoveZ) { vertices[vi].Z -= y; }
                                }
                                break;
                        }
                    }
                }
            }
            catch { }
        }
    }
}
