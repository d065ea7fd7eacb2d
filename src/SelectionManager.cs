/*
 * Keeps two index lists, one of selected vertices and one of selected faces of a triangle mesh,
 * and runs edits on the mesh through them. The mesh itself is never stored: each call gets the
 * caller's vertex and triangle lists, mostly by ref, and the indices are only valid against the
 * lists the caller passes in. Some methods also set or clear the Selected flags on the Vertex and
 * Triangle objects, while others touch only the index lists, so the caller must keep the two in
 * step. Deletions run from the highest index down and renumber the triangles' P0, P1 and P2, so
 * the surviving indices stay correct. Other methods merge duplicate vertices, mirror faces, move
 * selected vertices in a 2D view and draw a preview of the move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Security.AccessControl;
using Newtonsoft.Json;

namespace VertexShow
{
    public class SelectionManager
    {
        #region Fields

        /// <summary>
        /// Positions in the caller's vertex list, kept in the order they were added. The Add
        /// methods skip duplicates, so each index appears at most once through them.
        /// </summary>
        private List<int> SelectedVertices;

        /// <summary>
        /// Positions in the caller's triangle list. The order is the insertion order until
        /// SortSelectedFaces or a delete sorts it.
        /// </summary>
        private List<int> SelectedFaces;

        #endregion Fields

        #region Constructors

        public SelectionManager()
        {
            SelectedVertices = new List<int>();
            SelectedFaces = new List<int>();
        }

        #endregion Constructors

        #region Properties

        public int NumberOfSelectedVertices
        {
            get { return SelectedVertices.Count; }
        }

        public int NumberOfSelectedFaces
        {
            get { return SelectedFaces.Count; }
        }

        #endregion Properties

        /// <summary>
        /// Returns the live list rather than a copy, so any change the caller makes to it changes
        /// this selection.
        /// </summary>
        public List<int> GetSelectedFaces()
        {
            return SelectedFaces;
        }

        public void ClearSelectedFaces()
        {
            SelectedFaces.Clear();
        }

        /// <summary>
        ///     Each face who is selected get added to the list Selectedfaces
        /// </summary>
        public List<int> UpdateSelectedFaces(ref List<Triangle> faces)
        {
            // The list is rebuilt from the Selected flags, so indices added earlier without a flag
            // are dropped. It comes out in ascending order, and the same list object is returned.
            SelectedFaces.Clear();

            for (int i = 0; i <= faces.Count - 1; i++)
            {
                if (faces[i].Selected)
                {
                    SelectedFaces.Add(i);
                }
            }

            return SelectedFaces;
        }

        #region Properties

        public int FirstSelectedFace
        {
            get
            {
                // Returns -1 when nothing is selected. Otherwise it is the earliest entry, which
                // is the lowest index only after a sort.
                if (SelectedFaces.Count > 0)
                {
                    return SelectedFaces[0];
                }
                return -1;
            }
        }

        public int LastSelectedFace
        {
            get
            {
                if (SelectedFaces.Count > 0)
                {
                    return SelectedFaces[SelectedFaces.Count - 1];
                }
                return -1;
            }
        }

        /// <summary>
        /// Gives the first selected vertex, or -1 when there is none.
        /// </summary>
        public int SelectedVertex
        {
            get
            {
                if (SelectedVertices.Count > 0)
                {
                    return SelectedVertices[0];
                }

                return -1;
            }
        }

        #endregion Properties

        public List<int> GetSelectedVertices()
        {
            return SelectedVertices;
        }

        public void AddSelectedVertex(int n)
        {
            if (!SelectedVertices.Contains(n))
                SelectedVertices.Add(n);
        }

        /// <summary>
        /// Each index in v is deselected both on the Vertex object and in the list. Indices that
        /// are not selected are only cleared on the object.
        /// </summary>
        public void UnselectVertices(ref List<Vertex> verts, List<int> v)
        {
            foreach (int n in v)
            {
                verts[n].Selected = false;
                if (SelectedVertices.Contains(n))
                    SelectedVertices.Remove(n);
            }
        }

        public void AddSelectedVertices(List<int> sel)
        {
            foreach (int n in sel)
            {
                if (!SelectedVertices.Contains(n))
                    SelectedVertices.Add(n);
            }
        }

        public bool IsVertexSelected(int n)
        {
            return SelectedVertices.Contains(n);
        }

        public bool IsFaceSelected(int n)
        {
            return SelectedFaces.Contains(n);
        }

        /// <summary>
        /// Clears the flag on every vertex, not only the selected ones, so flags set without being
        /// listed are reset too.
        /// </summary>
        public void ClearVertices(ref List<Vertex> verts)
        {
            foreach (var v in verts)
            {
                v.Selected = false;
            }
            SelectedVertices.Clear();
        }

        public void SortSelectedFaces()
        {
            SelectedFaces.Sort();
        }

        /// <summary>
        /// Returns true only when the face was not already listed, so the caller can tell whether
        /// this was a new pick.
        /// </summary>
        public bool AddSelectedFace(int n)
        {
            if (!SelectedFaces.Contains(n))
            {
                SelectedFaces.Add(n);
                return true;
            }
            return false;
        }

        public void AddSelectedFaces(List<int> lst)
        {
            // Unlike AddSelectedFace, this does no duplicate check, so an index already listed
            // ends up in the list twice.
            SelectedFaces.AddRange(lst);
        }

        public void ClearFaceList()
        {
            SelectedFaces.Clear();
        }

        /// <summary>
        /// Also resets Traversed on every triangle, then empties the face list.
        /// </summary>
        public void ClearFaces(ref List<Triangle> tri)
        {
            foreach (var t in tri)
            {
                t.Selected = false;
                t.Traversed = false;
            }

            SelectedFaces.Clear();
        }

        public void RenameSelectedGroups(ref List<Triangle> faces, string newgroup)
        {
            foreach (int i in SelectedFaces)
            {
                faces[i].GroupName = newgroup;
            }
        }

        public void ClearSelectedVertices()
        {
            SelectedVertices.Clear();
        }

        /// <summary>
        /// Only acts when exactly two vertices are selected. It moves the selection to the vertices
        /// at Count-3 and Count-2, the second- and third-last in the list. With five vertices it
        /// selects indices 2 and 3. At least three vertices are needed.
        /// </summary>
        public void MoveSelectedVertsBack(ref List<Vertex> verts)
        {
            if (SelectedVertices.Count == 2)
            {
                foreach (int v in SelectedVertices)
                {
                    verts[v].Selected = false;
                }
                SelectedVertices.Clear();
                SelectedVertices.Add(verts.Count - 3);
                SelectedVertices.Add(verts.Count - 2);
                verts[verts.Count - 3].Selected = true;
                verts[verts.Count - 2].Selected = true;
            }
        }

        /// <summary>
        /// Gives each distinct group name of the selected faces once, in the order it is first met.
        /// </summary>
        public List<string> GetSelectedGroups(ref List<Triangle> faces)
        {
            var lst = new List<string>();

            foreach (int n in SelectedFaces)
            {
                string s = faces[n].GroupName;
                int i = lst.IndexOf(s);
                if (i < 0)
                    lst.Add(s);
            }

            return lst;
        }

        public void DeleteSelectedFaces(ref List<Triangle> faces)
        {
            // Sorting in descending order means each RemoveAt affects only positions above the
            // indices still to be removed. With {2,5} selected, face 5 goes first and face 2 is
            // still at position 2. Vertices are left in place, and Selected flags on other faces
            // are not touched.
            if (SelectedFaces.Count > 0)
            {
                SelectedFaces.Sort();
                SelectedFaces.Reverse();
                foreach (int i in SelectedFaces)
                {
                    faces.RemoveAt(i);
                }
                SelectedFaces.Clear();
            }
        }

        /// <summary>
        /// Finds vertices that no triangle uses, removes them from the highest index down, and
        /// returns how many were removed.
        /// </summary>
        public int RemoveUnusedVertices(ref List<Vertex> verts, ref List<Triangle> faces)
        {
            int v = 0;
            List<int> unusedVertices = new List<int>();
            foreach (Vertex item in verts)
            {
                // v counts the position of item in verts, because foreach gives no index.
                Triangle t = faces.Find(_item => _item.P0 == v || _item.P1 == v || _item.P2 == v);
                if (t == null)
                    unusedVertices.Add(v);
                v++;
            }

            // Descending order keeps each later index in unusedVertices valid after an earlier
            // removal. Since vertex i is unused, no face points at i itself, so >= shifts only the
            // indices above it. For unused {1,4}, vertex 4 goes first, then 1, and a face at 5
            // ends at 3.
            unusedVertices.Reverse();
            foreach (int i in unusedVertices)
            {
                foreach (Triangle t in faces)
                {
                    if (t.P0 >= i)
                        t.P0 -= 1;
                    if (t.P1 >= i)
                        t.P1 -= 1;
                    if (t.P2 >= i)
                        t.P2 -= 1;
                }
                verts.Remove(verts[i]);
            }

            return unusedVertices.Count;
        }

        /// <summary>
        /// Keeps the first vertex at each exact X, Y, Z position and drops the later ones,
        /// replacing the caller's list through ref. It returns the number dropped. The triangles'
        /// indices are not changed here.
        /// </summary>
        public int RemoveMultipleSameVertex(ref List<Vertex> verts)
        {
            List<Vertex> vertices = new List<Vertex>();
            int counter = 0;
            foreach (var v in verts)
            {
                int n = vertices.FindIndex(vx => vx.X == v.X && vx.Y == v.Y && vx.Z == v.Z);
                if (n < 0)
                    vertices.Add(v);
                else
                    counter++;
            }
            verts = vertices;
            return counter;
        }

        /// <summary>
        /// Builds a new vertex list from only the vertices the triangles use, merging those within
        /// 0.001 of each other on all three axes. Each triangle is pointed at the indices in the
        /// new list. Vertices no face uses are left out. The return value is the old count minus
        /// the new one: with 6 vertices and 4 kept after merging, it returns 2.
        /// </summary>
        public int CleanupVertices(ref List<Vertex> verts, ref List<Triangle> faces)
        {
            List<Vertex> uniquevertices = new List<Vertex>();
            int n = verts.Count;
            float EPSILON = 0.001f;
            Vertex vx0;
            Vertex vx1;
            Vertex vx2;

            foreach (Triangle triangle in faces)
            {
                vx0 = verts[triangle.P0];
                // The three lookups all run before any of the triangle's own corners are added, so
                // two corners that are new and close to each other each get their own entry.
                int f0 = uniquevertices.FindIndex(v => Math.Abs(v.X - vx0.X) < EPSILON && Math.Abs(v.Y - vx0.Y) < EPSILON && Math.Abs(v.Z - vx0.Z) < EPSILON);
                vx1 = verts[triangle.P1];
                int f1 = uniquevertices.FindIndex(v => Math.Abs(v.X - vx1.X) < EPSILON && Math.Abs(v.Y - vx1.Y) < EPSILON && Math.Abs(v.Z - vx1.Z) < EPSILON);
                vx2 = verts[triangle.P2];
                int f2 = uniquevertices.FindIndex(v => Math.Abs(v.X - vx2.X) < EPSILON && Math.Abs(v.Y - vx2.Y) < EPSILON && Math.Abs(v.Z - vx2.Z) < EPSILON);
                if (f0 < 0)
                {
                    // A new vertex takes the index it is about to be appended at, which is the
                    // current Count.
                    triangle.P0 = uniquevertices.Count;
                    uniquevertices.Add(vx0);
                }
                else
                    triangle.P0 = f0;
                if (f1 < 0)
                {
                    triangle.P1 = uniquevertices.Count;
                    uniquevertices.Add(vx1);
                }
                else
                    triangle.P1 = f1;
                if (f2 < 0)
                {
                    triangle.P2 = uniquevertices.Count;
                    uniquevertices.Add(vx2);
                }
                else
                    triangle.P2 = f2;
            }

            verts = uniquevertices;
            return n - uniquevertices.Count;
        }

        /// <summary>
        /// Removes the selected vertices that no triangle uses, from the highest index down, and
        /// returns how many went. Selected vertices still in use stay selected and in place. After
        /// the call the list holds their new indices. For example, with {7,4,2} selected and only 4
        /// unused, 7 becomes 6 and 2 stays 2.
        /// </summary>
        public int DeleteSelectedVertices(ref List<Vertex> verts, ref List<Triangle> faces)
        {
            SelectedVertices.Sort();
            SelectedVertices.Reverse();
            List<int> delverts = new List<int>();
            foreach (int n in SelectedVertices)
            {
                // Vertex n can only be taken out when no face points at it, so removing it never
                // leaves a triangle with a missing corner.
                if (IsVertexUnrefered(ref faces, n))
                {
                    delverts.Add(n);
                    verts.RemoveAt(n);
                    // The faces' indices above the removed vertex move down with their vertices.
                    foreach (Triangle item in faces)
                    {
                        if (item.P0 > n) item.P0--;
                        if (item.P1 > n) item.P1--;
                        if (item.P2 > n) item.P2--;
                    }
                }
            }

            // Removals are made after the loop because the list cannot be changed while it is
            // being enumerated. The indices left move down by the deleted ones below them.
            foreach (var i in delverts)
            {
                SelectedVertices.Remove(i);
            }
            for (int i = 0; i < SelectedVertices.Count; i++)
            {
                SelectedVertices[i] -= delverts.FindAll(d => d < SelectedVertices[i]).Count;
            }
            return delverts.Count;
        }

        /// <summary>
        /// Returns true when none of the faces has n as a corner, and stops at the first face that
        /// does.
        /// </summary>
        private bool IsVertexUnrefered(ref List<Triangle> faces, int n)
        {
            bool f = true;
            foreach (Triangle item in faces)
            {
                if (item.P0 == n || item.P1 == n || item.P2 == n)
                {
                    f = false;
                    break;
                }
            }

            return f;
        }

        public void RemoveVertex(int n)
        {
            if (SelectedVertices.Contains(n))
            {
                SelectedVertices.Remove(n);
            }
        }

        /// <summary>
        /// Deselects the most recently added vertex, both on the object and in the list. Nothing
        /// happens when the list is empty.
        /// </summary>
        public void RemoveLastSelectedVertex(ref List<Vertex> verts)
        {
            if (SelectedVertices.Count > 0)
            {
                int lastsel = SelectedVertices[SelectedVertices.Count - 1];
                verts[lastsel].Selected = false;
                SelectedVertices.Remove(lastsel);
            }
        }

        public void RemoveFace(int n)
        {
            if (SelectedFaces.Contains(n))
            {
                SelectedFaces.Remove(n);
            }
        }

        /// <summary>
        /// Adds n to every selected face index. For [2,5] with n=3 the list becomes [5,8]. A
        /// negative n shifts them down.
        /// </summary>
        public void OffsetSelectedFaces(int n)
        {
            for (int i = 0; i < SelectedFaces.Count; i++)
            {
                SelectedFaces[i] += n;
            }
        }

        /// <summary>
        /// Maps the screen offset (x, y) onto two model axes depending on the view: Front moves
        /// X,Y, Right moves Z,Y and Top moves X,Z. mx, my and mz switch single axes off. Back and
        /// Left do not move anything.
        /// </summary>
        public void MoveVertices(enLookFrom Lookfrom, ref List<Vertex> lst, bool mx, bool my, bool mz, float x, float y)
        {
            switch (Lookfrom)
            {
                case enLookFrom.Front:
                    foreach (int n in SelectedVertices)
                    {
                        if (mx)
                            lst[n].X += x;

                        if (my)
                            lst[n].Y += y;
                    }
                    break;

                case enLookFrom.Right:
                    foreach (int n in SelectedVertices)
                    {
                        if (mz)
                            lst[n].Z += x;

                        if (my)
                            lst[n].Y += y;
                    }
                    break;

                case enLookFrom.Top:
                    foreach (int n in SelectedVertices)
                    {
                        if (mx)
                            lst[n].X += x;

                        if (mz)
                            lst[n].Z += y;
                    }
                    break;

                case enLookFrom.Back:
                case enLookFrom.Left:
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws, for each selected vertex, a red line from the vertex shifted by the start point
        /// to the vertex shifted by the current point. It uses the same axis pairs per view as
        /// MoveVertices, so it previews that move.
        /// </summary>
        public void ShowMoveVerts(Graphics g, enLookFrom Lookfrom, ref List<Vertex> lst
                                  , int startX, int startY, int x, int y)
        {
            switch (Lookfrom)
            {
                case enLookFrom.Front:
                    foreach (int n in SelectedVertices)
                    {
                        g.DrawLine(Pens.Red, new PointF(lst[n].X + startX, lst[n].Y + startY)
                                   , new PointF(lst[n].X + x, lst[n].Y + y));
                    }
                    break;

                case enLookFrom.Right:
                    foreach (int n in SelectedVertices)
                    {
                        g.DrawLine(Pens.Red, new PointF(lst[n].Z + startX, lst[n].Y + startY)
                                   , new PointF(lst[n].Z + x, lst[n].Y + y));
                    }
                    break;

                case enLookFrom.Top:
                    foreach (int n in SelectedVertices)
                    {
                        g.DrawLine(Pens.Red, new PointF(lst[n].X + startX, lst[n].Z + startY)
                                   , new PointF(lst[n].X + x, lst[n].Z + y));
                    }
                    break;

                case enLookFrom.Back:
                case enLookFrom.Left:
                default:
                    break;
            }
        }

        private float ClosestVertexToOrigon(float x0, float x1, float x2)
        {
            return 0.0f;
        }

        /// <summary>
        /// Negates Z with a scale matrix, which reflects the point through the XY plane. The next
        /// two methods do the same for Y and X.
        /// </summary>
        private void MirrorXYPlane(Point3 pt)
        {
            Matrix3 matrix = Matrix3.Scale3(1.0f, 1.0f, -1.0f);
            pt.Transform(matrix);
        }

        private void MirrorXZPlane(Point3 pt)
        {
            Matrix3 matrix = Matrix3.Scale3(1.0f, -1.0f, 1.0f);
            pt.Transform(matrix);
        }

        private void MirrorYZPlane(Point3 pt)
        {
            Matrix3 matrix = Matrix3.Scale3(-1.0f, 1.0f, 1.0f);
            pt.Transform(matrix);
        }

        private void DublicateMirrorFaceHorizontal(Triangle t
                                                   , ref List<Vertex> verts, ref List<Triangle> faces, Vertex center)
        {
            // turn about the YZ center plane
            // build a new mirrored triangle
            float[] X = new float[3];
            float[] Y = new float[3];
            float[] Z = new float[3];

            // Reflects X across the plane x = center.X using x' = 2c - x. With c = 1 and x = 3 the
            // mirrored X is -1. When c is 0 it is a plain sign flip.
            X[0] = 2 * center.X - verts[t.P0].X;
            X[1] = 2 * center.X - verts[t.P1].X;
            X[2] = 2 * center.X - verts[t.P2].X;

            Y[0] = verts[t.P0].Y;
            Y[1] = verts[t.P1].Y;
            Y[2] = verts[t.P2].Y;
            Z[0] = verts[t.P0].Z;
            Z[1] = verts[t.P1].Z;
            Z[2] = verts[t.P2].Z;
            // Each new vertex's index is the Count before it is added, so k0, k1 and k2 are the
            // three appended positions. The original triangle and its vertices stay as they are.
            int k0 = verts.Count;
            verts.Add(new Vertex(X[0], Y[0], Z[0]));

            int k1 = verts.Count;
            verts.Add(new Vertex(X[1], Y[1], Z[1]));

            int k2 = verts.Count;
            verts.Add(new Vertex(X[2], Y[2], Z[2]));
            faces.Add(new Triangle(k0, k1, k2, t.GroupName));
        }

        private void DublicateMirrorFaceVertical(Triangle t, ref List<Vertex> verts, ref List<Triangle> faces)
        {
            // turn about the XZ center plane
            // build a new mirrored triangle
            float[] X = new float[3];
            float[] Y = new float[3];
            float[] Z = new float[3];

            X[0] = verts[t.P0].X;
            X[1] = verts[t.P1].X;
            X[2] = verts[t.P2].X;

            // The mirror here is always through Y = 0, with no center option.
            Y[0] = -verts[t.P0].Y;
            Y[1] = -verts[t.P1].Y;
            Y[2] = -verts[t.P2].Y;
            Z[0] = verts[t.P0].Z;
            Z[1] = verts[t.P1].Z;
            Z[2] = verts[t.P2].Z;
            int k0 = verts.Count;
            verts.Add(new Vertex(X[0], Y[0], Z[0]));

            int k1 = verts.Count;
            verts.Add(new Vertex(X[1], Y[1], Z[1]));

            int k2 = verts.Count;
            verts.Add(new Vertex(X[2], Y[2], Z[2]));
            faces.Add(new Triangle(k0, k1, k2, t.GroupName));
        }

        private void DublicateMirrorFaceDepth(Triangle t, ref List<Vertex> verts, ref List<Triangle> faces)
        {
            // turn about the XY center plane
            // build a new mirrored triangle
            float[] X = new float[3];
            float[] Y = new float[3];
            float[] Z = new float[3];

            X[0] = verts[t.P0].X;
            X[1] = verts[t.P1].X;
            X[2] = verts[t.P2].X;

            Y[0] = verts[t.P0].Y;
            Y[1] = verts[t.P1].Y;
            Y[2] = verts[t.P2].Y;

            // The mirror here is always through Z = 0.
            Z[0] = -verts[t.P0].Z;
            Z[1] = -verts[t.P1].Z;
            Z[2] = -verts[t.P2].Z;
            int k0 = verts.Count;
            verts.Add(new Vertex(X[0], Y[0], Z[0]));

            int k1 = verts.Count;
            verts.Add(new Vertex(X[1], Y[1], Z[1]));

            int k2 = verts.Count;
            verts.Add(new Vertex(X[2], Y[2], Z[2]));
            faces.Add(new Triangle(k0, k1, k2, t.GroupName));
        }

        /// <summary>
        /// Vertex is a reference type, since the code elsewhere sets fields through the list
        /// indexer, so writing back to v0..v2 changes the vertices in the caller's list. Because
        /// the vertices are edited in place, vertices shared with unselected faces move as well.
        /// </summary>
        private void MirrorFaceHorizontal(Triangle t, ref List<Vertex> verts)
        {
            Vertex v0 = verts[t.P0];
            Vertex v1 = verts[t.P1];
            Vertex v2 = verts[t.P2];
            Point3 pt0 = new Point3(v0.X, v0.Y, v0.Z, 1.0f);
            Point3 pt1 = new Point3(v1.X, v1.Y, v1.Z, 1.0f);
            Point3 pt2 = new Point3(v2.X, v2.Y, v2.Z, 1.0f);
            MirrorYZPlane(pt0);
            MirrorYZPlane(pt1);
            MirrorYZPlane(pt2);
            v0.X = pt0.X;
            v0.Y = pt0.Y;
            v0.Z = pt0.Z;
            v1.X = pt1.X;
            v1.Y = pt1.Y;
            v1.Z = pt1.Z;
            v2.X = pt2.X;
            v2.Y = pt2.Y;
            v2.Z = pt2.Z;
        }

        public void MirrorFacesHorizontal(ref List<Vertex> verts, ref List<Triangle> faces, bool aroundcenter)
        {
            // With aroundcenter false the mirror plane is x = 0. Otherwise it runs through the
            // center of mass of all vertices, not only the selected ones.
            Vertex center = new Vertex(0, 0, 0);
            if (aroundcenter)
                center = VertexFunctions.CenterOfMassOfVertices(ref verts);
            // New faces are appended at the end, so the selected indices still point at the
            // original faces while the loop runs. The mirrored copies are not selected.
            for (int i = 0; i < SelectedFaces.Count; i++)
            {
                DublicateMirrorFaceHorizontal(faces[SelectedFaces[i]], ref verts, ref faces, center);
            }
        }

        public void MirrorFacesVertical(ref List<Vertex> verts, ref List<Triangle> faces)
        {
            for (int i = 0; i < SelectedFaces.Count; i++)
                DublicateMirrorFaceVertical(faces[SelectedFaces[i]], ref verts, ref faces);
        }

        public void MirrorFacesDepth(ref List<Vertex> verts, ref List<Triangle> faces)
        {
            for (int i = 0; i < SelectedFaces.Count; i++)
                DublicateMirrorFaceDepth(faces[SelectedFaces[i]], ref verts, ref faces);
        }

        /// <summary>
        ///     Returns the average of the normals of the selected faces.
        /// </summary>
        public Vertex AverageNormalFromSelectedFaces(ref List<Vertex> verts, ref List<Triangle> faces)
        {
            List<Vertex> normals = new List<Vertex>();
            foreach (int n in SelectedFaces)
            {
                Vertex v = faces[n].Normal2(ref verts);
                normals.Add(v);
            }

            // The normals are summed component by component and divided by the count. The result
            // is not rescaled to unit length. With no selected faces the division is 0/0, which
            // gives NaN in every component.
            float x = 0.0f;
            float y = 0.0f;
            float z = 0.0f;
            foreach (Vertex v in normals)
            {
                x += v.X;
                y += v.Y;
                z += v.Z;
            }

            x /= normals.Count;
            y /= normals.Count;
            z /= normals.Count;
            return new Vertex(x, y, z);
        }

        public List<Vertex> GetUniqueVerticesFromSelectedFaces(ref List<Vertex> vertices, ref List<Triangle> triangles)
        {
            List<Vertex> unique = new List<Vertex>();
            Vertex v;
            // UseEqualXYZ is static and changes how Vertex compares in IndexOf. It is saved,
            // cleared for the search, and put back before returning, so callers see their own
            // setting afterwards.
            bool saveuse = Vertex.UseEqualXYZ;
            Vertex.UseEqualXYZ = false;
            foreach (int n in SelectedFaces)
            {
                Triangle t = triangles[n];
                v = vertices[t.P0];
                // A vertex shared by several selected faces is added only once, so the result
                // keeps the order in which each vertex is first met across the selected faces.
                if (unique.IndexOf(v) == -1)
                {
                    unique.Add(v);
                }

                v = vertices[t.P1];
                if (unique.IndexOf(v) == -1)
                {
                    unique.Add(v);
                }

                v = vertices[t.P2];
                if (unique.IndexOf(v) == -1)
                {
                    unique.Add(v);
                }
            }
            Vertex.UseEqualXYZ = saveuse;
            return unique;
        }

        /// <summary>
        /// Maps each unique vertex from the selected faces back to its position in vertices. It
        /// uses the same UseEqualXYZ setting, so the lookup matches the comparison that built the
        /// unique list.
        /// </summary>
        public List<int> GetUniqueIndexVerticesFromSelectedFaces(ref List<Vertex> vertices
                                                                 , ref List<Triangle> triangles)
        {
            List<int> idx = new List<int>();
            List<Vertex> unique = GetUniqueVerticesFromSelectedFaces(ref vertices, ref triangles);
            bool saveuse = Vertex.UseEqualXYZ;
            Vertex.UseEqualXYZ = false;
            foreach (Vertex v in unique)
            {
                idx.Add(vertices.IndexOf(v));
            }

            Vertex.UseEqualXYZ = saveuse;
            return idx;
        }

        /// <summary>
        /// Counts the vertices at exactly the same coordinates as v, with no tolerance, optionally
        /// only those flagged Selected. When v is itself in verts it counts itself, so a value
        /// above 1 means there is another vertex at that position.
        /// </summary>
        public int HasVertexValue(Vertex v, ref List<Vertex> verts, bool selected)
        {
            if (selected)
            {
                List<Vertex> lst = verts.FindAll(ve => ve.Selected && ve.X == v.X && ve.Y == v.Y && ve.Z == v.Z);
                return lst.Count;
            }

            List<Vertex> lsv = verts.FindAll(ve => ve.X == v.X && ve.Y == v.Y && ve.Z == v.Z);
            return lsv.Count;
        }

        public void RemoveDublicateSelectedVertices(ref List<Vertex> verts)
        {
            // left the last
            List<int> lst = new List<int>();
            // Each duplicate that is found is deselected before the next one is checked, so it no
            // longer counts for the later ones. With [3,8] selected at the same point, vertex 3
            // sees a count of 2 and is dropped, then vertex 8 sees 1 and stays.
            foreach (int n in SelectedVertices)
            {
                Vertex v = verts[n];
                if (HasVertexValue(v, ref verts, true) > 1)
                {
                    verts[n].Selected = false;
                    lst.Add(n);
                }
            }

            // List entries are removed after the loop, since SelectedVertices cannot be changed
            // while it is being enumerated.
            foreach (int n in lst)
            {
                SelectedVertices.Remove(n);
            }
        }
    }
}
