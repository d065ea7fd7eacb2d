/*
 * Keeps a mesh of vertices, triangles and line segments as shared lists, draws it in one of three
 * flat axis views, and turns menu commands and mouse gestures into edits. Screen, SetScreen, Depth
 * and Model map between model axes and the two screen axes of the current view, so every hit test,
 * drag, rotation and curve works in the view plane. Commands that change geometry push a record
 * onto undoStack, and Undo pops one, drops lines that point past the shortened vertex list, and
 * rebuilds the selection. Selection lives both in each item's Selected flag and in selMan's index
 * lists, and the methods keep the two in step. A cube section builds the flat net of a Rubik cube
 * and recolours, swaps and solves it through the cube and solver classes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CubeXdotNET;
using OpenTK;

namespace VertexShow
{
    /// <summary>
    /// The main window: owns the mesh, draws it in a flat view with GDI+ (model coordinates are
    /// pixels) and starts every command from its menus.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Triangles (P0..P2), lines (vi0, vi1) and selMan all hold indices into this list, so any
        /// removal or reordering must be followed by reindexing, as Reindex does.
        /// </summary>
        public List<Vertex> vertices = new List<Vertex>();
        public List<Triangle> triangles = new List<Triangle>();
        /// <summary>
        /// Each entry joins two vertex indices; these are drawn in cyan, added by AddCurve and
        /// picked by clicking near them.
        /// </summary>
        public List<Lines> lines = new List<Lines>();
        /// <summary>
        /// NewCube replaces this with a fresh manager, so nothing else should keep a reference to
        /// it.
        /// </summary>
        public SelectionManager selMan = new SelectionManager();
        public MyStack undoStack = new MyStack();
        /// <summary>
        /// Chooses which two model axes become screen x and y; change it through SetView so the
        /// picture is redrawn.
        /// </summary>
        public enLookFrom lookfrom = enLookFrom.Front;
        /// <summary>
        /// Stays null until NewCube runs; every cube command checks for that first.
        /// </summary>
        public RubikCubeString cube;
        public string solution;
        public string texturePath;

        ToolStripTextBox txtValue;
        ToolStripStatusLabel lblStatus;
        ToolStripMenuItem mnuAverageNormal, mnuTowardViewer, mnuSpherical;
        /// <summary>
        /// Text shown as the undo entry in the status bar; only the undo stack events and NewCube
        /// change it.
        /// </summary>
        string undoTop = "";
        bool drawingPolygon;
        List<PointF> polygonPoints = new List<PointF>();
        /// <summary>
        /// Only ever increments, so every polygon name is new even after undo.
        /// </summary>
        int polygonCount;
        bool dragging;
        /// <summary>
        /// Client-pixel positions of a right-button drag; their difference is the offset that is
        /// previewed and then applied.
        /// </summary>
        Point dragStart, dragNow;
        /// <summary>
        /// Vertices of selected faces that were put into selMan only for the current drag, so the
        /// preview includes them; they are taken out again on mouse up.
        /// </summary>
        List<int> dragAdded = new List<int>();
        /// <summary>
        /// Comma-joined group names of the marked squares, or null when no piece is marked.
        /// </summary>
        string markedPiece;
        char markedColor;
        /// <summary>
        /// Edges painted by ShowEdges; Refresh resets it to null, so they stay only until the next
        /// full refresh.
        /// </summary>
        List<FindEdgesFromFaces.stEdge> shownEdges;

        public Form1()
        {
            Text = "VertexShow";
            ClientSize = new Size(1000, 700);
            BackColor = Color.DimGray;
            DoubleBuffered = true;

            // Shared input for several commands: parsed as a number by TryValue (extrude length,
            // move distance, degrees, curve point count) and used as raw text by RenameGroup.
            txtValue = new ToolStripTextBox { Text = "20", ToolTipText = "Value" };
            mnuAverageNormal = new ToolStripMenuItem("Average normal") { CheckOnClick = true };
            // Only this of the three extrude options starts checked.
            mnuTowardViewer = new ToolStripMenuItem("Toward viewer") { CheckOnClick = true, Checked = true };
            mnuSpherical = new ToolStripMenuItem("Spherical") { CheckOnClick = true };

            MenuStrip menu = new MenuStrip();
            menu.Items.Add(MenuOf("Edit", Item("Undo", Undo)));
            menu.Items.Add(MenuOf("View",
                Item("Front", () => SetView(enLookFrom.Front)),
                Item("Right", () => SetView(enLookFrom.Right)),
                Item("Top", () => SetView(enLookFrom.Top)),
                Item("3D view", Show3DView),
                Item("Texture...", ChooseTexture)));
            menu.Items.Add(MenuOf("Create", Item("Polygon", StartPolygon)));
            menu.Items.Add(MenuOf("Faces",
                Item("Extrude", () => Extrude(false)),
                Item("Extrude and remove originals", () => Extrude(true)),
                mnuAverageNormal, mnuTowardViewer, mnuSpherical,
                Item("Delete", DeleteFaces),
                Item("Mirror horizontal", () => Mirror(0)),
                Item("Mirror vertical", () => Mirror(1)),
                Item("Mirror depth", () => Mirror(2)),
                Item("Flip", FlipFaces),
                Item("Rotate indices", RotateIndices),
                Item("Rename group", RenameGroup),
                Item("Info", FaceInfo),
                Item("Find borders", FindBorderVertices),
                Item("Select outline", SelectOutline),
                Item("Show edges", () => ShowEdges())));
            menu.Items.Add(MenuOf("Vertices",
                Item("Move along normal", MoveAlongNormal),
                Item("Rotate", RotateSelection),
                Item("Make face", MakeFace),
                Item("Select inside selected faces", SelectInside),
                Item("Delete", () => DeleteVertices()),
                Item("Remove unused", () => RemoveUnused()),
                Item("Remove doubles", () => RemoveDoubles()),
                Item("Merge close", () => MergeClose())));
            menu.Items.Add(MenuOf("Curves",
                Item("Bezier", BezierCurve),
                Item("Closed spline", ClosedSpline),
                Item("Circle through 3 vertices", Circle3)));
            menu.Items.Add(MenuOf("Cube",
                Item("New cube", NewCube),
                Item("Mark piece", MarkPiece),
                Item("Swap with marked", SwapWithMarked),
                Item("Solve cross and first pair", SolveCube)));
            // The Value label and box sit on the menu bar itself, so they stay visible while
            // commands are picked.
            menu.Items.Add(new ToolStripLabel("Value"));
            menu.Items.Add(txtValue);
            MainMenuStrip = menu;

            StatusStrip status = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            status.Items.Add(lblStatus);
            Controls.Add(status);
            Controls.Add(menu);

            // The pushed description comes from the event arguments, not from the stack.
            undoStack.NewPush += (s, e) => { undoTop = ((MyStack.myEvent)e).desc; };
            // Reads the entry at position 1, the one under the top; with fewer than two entries
            // the label becomes empty.
            undoStack.NewPop += (s, e) => { undoTop = undoStack.Count > 1 ? undoStack.ElementAt(1).Description : ""; };
            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
        }

        /// <summary>
        /// Builds a top-level menu holding the given items in order, including the check items
        /// created above.
        /// </summary>
        static ToolStripMenuItem MenuOf(string text, params ToolStripItem[] items)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(text);
            m.DropDownItems.AddRange(items);
            return m;
        }

        /// <summary>
        /// Wraps an Action so methods with return values can be called from a lambda and sender and
        /// arguments are dropped.
        /// </summary>
        static ToolStripMenuItem Item(string text, Action action)
        {
            return new ToolStripMenuItem(text, null, (s, e) => action());
        }

        /// <summary>
        /// Modal box owned by the form, with the window title as caption; commands use it for every
        /// error and result.
        /// </summary>
        void Say(string msg)
        {
            MessageBox.Show(this, msg, Text);
        }

        bool TryValue(out float value)
        {
            // Invariant culture, so "2.5" parses but "2,5" does not; on failure the caller gets
            // false and must stop.
            if (float.TryParse(txtValue.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return true;
            }
            Say("Value must be a number.");
            return false;
        }

        public string Value
        {
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }

        /// <summary>
        /// These three mirror the check items and are passed straight to clsExtrude.
        /// </summary>
        public bool AverageNormal { get { return mnuAverageNormal.Checked; } set { mnuAverageNormal.Checked = value; } }
        public bool TowardViewer { get { return mnuTowardViewer.Checked; } set { mnuTowardViewer.Checked = value; } }
        public bool Spherical { get { return mnuSpherical.Checked; } set { mnuSpherical.Checked = value; } }

        #region View mapping

        public PointF Screen(Vertex v)
        {
            // Model coordinates are used as pixels with no scale or offset. Example: vertex (10,
            // 20, 30) draws at (10, 20) from Front, (30, 20) from Right and (10, 30) from Top.
            switch (lookfrom)
            {
                case enLookFrom.Right:
                    return new PointF(v.Z, v.Y);
                case enLookFrom.Top:
                    return new PointF(v.X, v.Z);
                default:
                    return new PointF(v.X, v.Y);
            }
        }

        void SetScreen(Vertex v, float a, float b)
        {
            // Inverse of Screen: writes only the two visible axes, so the depth axis keeps its
            // value.
            switch (lookfrom)
            {
                case enLookFrom.Right:
                    v.Z = a;
                    v.Y = b;
                    break;
                case enLookFrom.Top:
                    v.X = a;
                    v.Z = b;
                    break;
                default:
                    v.X = a;
                    v.Y = b;
                    break;
            }
        }

        float Depth(Vertex v)
        {
            // The axis Screen leaves out: X from Right, Y from Top, Z from Front.
            return lookfrom == enLookFrom.Right ? v.X : lookfrom == enLookFrom.Top ? v.Y : v.Z;
        }

        Vertex Model(PointF p, float depth)
        {
            // Builds a new vertex from a screen point plus a depth; ClosedSpline uses it to lift
            // 2D control points back into the model.
            Vertex v = new Vertex();
            SetScreen(v, p.X, p.Y);
            if (lookfrom == enLookFrom.Right)
            {
                v.X = depth;
            }
            else if (lookfrom == enLookFrom.Top)
            {
                v.Y = depth;
            }
            else
            {
                v.Z = depth;
            }
            return v;
        }

        /// <summary>
        /// Toward the viewer of the current view: screen right x screen down points away.
        /// </summary>
        public Vector3 Eye()
        {
            // Front: screen right is +X, down is +Y, X x Y = +Z points away, so the viewer is at
            // -Z. Right: right is Z, down is Y, Z x Y = -X, viewer at +X. Top: right is X, down is
            // Z, X x Z = -Y, viewer at +Y.
            return lookfrom == enLookFrom.Right ? Vector3.UnitX : lookfrom == enLookFrom.Top ? Vector3.UnitY : -Vector3.UnitZ;
        }

        PointF[] Points(Triangle t)
        {
            // Order follows the triangle's indices, so winding on screen matches the stored order.
            return new[] { Screen(vertices[t.P0]), Screen(vertices[t.P1]), Screen(vertices[t.P2]) };
        }

        public void SetView(enLookFrom look)
        {
            lookfrom = look;
            Refresh();
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Repaints at once; the edges that Show edges painted go with the picture they were on.
        /// </summary>
        public override void Refresh()
        {
            // ShowEdges calls Invalidate rather than this, so the edges it has just set are not
            // wiped by this reset.
            shownEdges = null;
            base.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draw order sets what covers what: faces in list order (fill, translucent magenta
            // overlay when selected, black outline), then lines, vertices, polygon points, drag
            // preview, shown edges.
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Brush sel = new SolidBrush(Color.FromArgb(150, Color.Magenta)))
            {
                foreach (Triangle t in triangles)
                {
                    PointF[] p = Points(t);
                    // A face with no colour set falls back to light gray.
                    using (Brush b = new SolidBrush(t.Color.IsEmpty ? Color.LightGray : t.Color))
                    {
                        g.FillPolygon(b, p);
                    }
                    if (t.Selected)
                    {
                        g.FillPolygon(sel, p);
                    }
                    g.DrawPolygon(Pens.Black, p);
                }
            }
            foreach (Lines l in lines)
            {
                g.DrawLine(Pens.Cyan, Screen(vertices[l.vi0]), Screen(vertices[l.vi1]));
            }
            foreach (Vertex v in vertices)
            {
                PointF p = Screen(v);
                // A 4 by 4 square centred on the vertex, red when selected.
                g.FillRectangle(v.Selected ? Brushes.Red : Brushes.Black, p.X - 2, p.Y - 2, 4, 4);
            }
            for (int i = 0; i < polygonPoints.Count; i++)
            {
                g.FillRectangle(Brushes.Yellow, polygonPoints[i].X - 2, polygonPoints[i].Y - 2, 4, 4);
                // Consecutive clicked points are joined, but the polygon is not closed until
                // EndPolygon builds faces.
                if (i > 0)
                {
                    g.DrawLine(Pens.Yellow, polygonPoints[i - 1], polygonPoints[i]);
                }
            }
            if (dragging)
            {
                // Preview only: the offset so far is passed to selMan for drawing, and the
                // vertices are not changed until mouse up.
                selMan.ShowMoveVerts(g, lookfrom, ref vertices, 0, 0, dragNow.X - dragStart.X, dragNow.Y - dragStart.Y);
            }
            if (shownEdges != null)
            {
                using (Pen pen = new Pen(Color.Orange, 3))
                {
                    shownEdges.ForEach(edge => g.DrawLine(pen, Screen(vertices[edge.a]), Screen(vertices[edge.b])));
                }
            }
            // The status text is rebuilt on every paint, so it always reflects the latest view,
            // selection counts and undo entry.
            lblStatus.Text = string.Format("View: {0} | selected faces: {1} | selected vertices: {2} | undo: {3}",
                lookfrom, selMan.NumberOfSelectedFaces, selMan.NumberOfSelectedVertices, undoTop);
        }

        /// <summary>
        /// Paints vertex n at once as a small filled square.
        /// </summary>
        public void DisplayVertex(int n, Brush br)
        {
            // Out-of-range indices are ignored. The square is drawn on a temporary Graphics, so
            // the next paint removes it.
            if (n < 0 || n >= vertices.Count)
            {
                return;
            }
            using (Graphics g = CreateGraphics())
            {
                PointF p = Screen(vertices[n]);
                g.FillRectangle(br, p.X - 3, p.Y - 3, 6, 6);
            }
        }

        public void DisplayLine(int a, int b)
        {
            // Like DisplayVertex, drawn straight on the window and not kept; the next paint clears
            // it.
            using (Graphics g = CreateGraphics())
            using (Pen pen = new Pen(Color.Orange, 3))
            {
                g.DrawLine(pen, Screen(vertices[a]), Screen(vertices[b]));
            }
        }

        public void DisplayTest(Triangle t, Brush br)
        {
            // Fills the face at once with the caller's brush; not kept across repaints.
            using (Graphics g = CreateGraphics())
            {
                g.FillPolygon(br, Points(t));
            }
        }

        /// <summary>
        /// The centre of mass of the distinct vertices of the faces, or of the selected faces when
        /// faces is null.
        /// </summary>
        public Vertex GetCenterOfMassSelFaces(List<int> faces)
        {
            // Null means the current face selection. FaceVertices removes repeats, so a vertex
            // shared by two faces weighs once.
            List<Vertex> list = FaceVertices(faces ?? selMan.GetSelectedFaces()).Select(i => vertices[i]).ToList();
            return VertexFunctions.CenterOfMassOfVertices(ref list);
        }

        List<int> FaceVertices(List<int> faces)
        {
            // Keeps indices in order of first appearance; List.Contains makes this quadratic in
            // the number of vertices.
            List<int> ids = new List<int>();
            foreach (int f in faces)
            {
                foreach (int i in new[] { triangles[f].P0, triangles[f].P1, triangles[f].P2 })
                {
                    if (!ids.Contains(i))
                    {
                        ids.Add(i);
                    }
                }
            }
            return ids;
        }

        #endregion

        #region Selection and mouse

        public void ClearSelection()
        {
            // Clears both the Selected flags and selMan's lists; selecting only one of the two
            // would leave them out of step.
            selMan.ClearFaces(ref triangles);
            selMan.ClearVertices(ref vertices);
        }

        public void SelectVertex(int n)
        {
            // Flag and selMan entry are set together so painting and commands agree.
            vertices[n].Selected = true;
            selMan.AddSelectedVertex(n);
        }

        public void SelectFace(int n)
        {
            triangles[n].Selected = true;
            selMan.AddSelectedFace(n);
        }

        /// <summary>
        /// Rebuilds the selection lists from the Selected flags after the lists changed.
        /// </summary>
        void RebuildSelection()
        {
            // Index lists go stale when vertices move in the list, so they are rebuilt from the
            // flags, which travel with the objects; selMan then rebuilds its face list from the
            // triangles.
            selMan.ClearSelectedVertices();
            for (int i = 0; i < vertices.Count; i++)
            {
                if (vertices[i].Selected)
                {
                    selMan.AddSelectedVertex(i);
                }
            }
            selMan.UpdateSelectedFaces(ref triangles);
        }

        /// <summary>
        /// A click in the view: a vertex within 4 pixels, else a drawn line, else the face under
        /// the point. Ctrl adds to the selection.
        /// </summary>
        public void ClickAt(float x, float y, bool add)
        {
            // Without Ctrl the old selection is cleared first, even when the click hits nothing.
            if (!add)
            {
                ClearSelection();
            }
            // First vertex in list order whose screen point lies in a 9 by 9 pixel box around the
            // click (4 pixels each way).
            int vi = vertices.FindIndex(v => Math.Abs(Screen(v).X - x) <= 4 && Math.Abs(Screen(v).Y - y) <= 4);
            if (vi >= 0)
            {
                SelectVertex(vi);
            }
            else
            {
                // Lines are tried only when no vertex was hit; a hit selects both end vertices.
                Lines hit = lines.Find(l => NearLine(l, x, y));
                if (hit != null)
                {
                    SelectVertex(hit.vi0);
                    SelectVertex(hit.vi1);
                }
                else
                {
                    // Searches from the end because later faces are painted on top, so the face
                    // seen under the cursor is the one picked.
                    for (int i = triangles.Count - 1; i >= 0; i--)
                    {
                        if (triangles[i].PointInTriangle(lookfrom, ref vertices, x, y) != null)
                        {
                            SelectFace(i);
                            break;
                        }
                    }
                }
            }
            Refresh();
        }

        bool NearLine(Lines l, float x, float y)
        {
            // Works in screen space with z = 0. along is the projection of the click onto the
            // segment: 0 at a, 1 at b. Example: a (0,0), b (10,0), click (5,3) gives along 0.5 and
            // distance 3, a hit.
            PointF a = Screen(vertices[l.vi0]), b = Screen(vertices[l.vi1]);
            Vertex va = new Vertex(a.X, a.Y, 0), vb = new Vertex(b.X, b.Y, 0), p = new Vertex(x, y, 0);
            float along = Vertex.DotProduct(p - va, vb - va) / Vertex.DotProduct(vb - va, vb - va);
            // along limits the hit to the segment's span; a zero-length line gives NaN, which
            // fails both comparisons and never hits.
            return along >= 0 && along <= 1 && new Lines(va, vb).PointDistToLine(p) <= 4;
        }

        void OnMouseDown(object sender, MouseEventArgs e)
        {
            // In polygon mode a left click adds a point and a double click (Clicks > 1) ends the
            // polygon instead of selecting.
            if (e.Button == MouseButtons.Left && drawingPolygon)
            {
                if (e.Clicks > 1)
                {
                    EndPolygon();
                }
                else
                {
                    AddPolygonPoint(e.Location);
                    Refresh();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                ClickAt(e.X, e.Y, (ModifierKeys & Keys.Control) == Keys.Control);
            }
            else if (e.Button == MouseButtons.Right)
            {
                dragging = true;
                dragStart = dragNow = e.Location;
                // Vertices of selected faces that are not already selected are added to selMan for
                // the drag, so ShowMoveVerts previews them too.
                dragAdded = MovingVertices().Except(selMan.GetSelectedVertices()).ToList();
                selMan.AddSelectedVertices(dragAdded);
            }
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                dragNow = e.Location;
                Refresh();
            }
        }

        void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (dragging && e.Button == MouseButtons.Right)
            {
                dragging = false;
                // The temporary additions are removed before MoveSelection, which adds its own set
                // and leaves the vertex selection as it was.
                foreach (int i in dragAdded)
                {
                    selMan.RemoveVertex(i);
                }
                // A release at the starting point moves nothing and pushes no undo entry.
                if (e.Location != dragStart)
                {
                    MoveSelection(e.X - dragStart.X, e.Y - dragStart.Y);
                }
                Refresh();
            }
        }

        /// <summary>
        /// The selected vertices and the vertices of the selected faces.
        /// </summary>
        List<int> MovingVertices()
        {
            // Union removes repeats, so a vertex both selected and on a selected face moves once.
            return selMan.GetSelectedVertices().Union(selMan.GetUniqueIndexVerticesFromSelectedFaces(ref vertices, ref triangles)).ToList();
        }

        #endregion

        #region Edit

        public void Undo()
        {
            if (undoStack.Count == 0)
            {
                Say("Nothing to undo.");
                return;
            }
            // The popped entry restores the triangle and vertex lists; lines are not in the undo
            // record, so any that now point past the end are dropped.
            undoStack.MyPop().Undo(ref triangles, ref vertices);
            lines.RemoveAll(l => l.vi0 >= vertices.Count || l.vi1 >= vertices.Count);
            RebuildSelection();
            Refresh();
        }

        public void StartPolygon()
        {
            // Only sets the mode; the clicked points come in through OnMouseDown.
            drawingPolygon = true;
            polygonPoints.Clear();
        }

        /// <summary>
        /// Adds a clicked point; the first click of a double-click on the last point adds none.
        /// </summary>
        public void AddPolygonPoint(PointF p)
        {
            if (polygonPoints.Count == 0 || polygonPoints[polygonPoints.Count - 1] != p)
            {
                polygonPoints.Add(p);
            }
        }

        /// <summary>
        /// Ends the polygon being clicked: its faces are added, selected and undone as one step.
        /// </summary>
        public void EndPolygon()
        {
            // The point list is swapped out before the count check, so the yellow preview goes
            // away on both outcomes.
            drawingPolygon = false;
            List<PointF> points = polygonPoints;
            polygonPoints = new List<PointF>();
            if (points.Count < 3)
            {
                Say("A polygon needs three points or more.");
                Refresh();
                return;
            }
            clsPolygon p = new clsPolygon("Polygon" + ++polygonCount, lookfrom, points);
            // The undo record takes the vertex and face counts from before
            // clsAddTrianglesFromPolygon appends to the lists.
            undoStack.MyPush(new myUndoFaces("Polygon", vertices.Count, triangles.Count));
            ClearSelection();
            clsAddTrianglesFromPolygon add = new clsAddTrianglesFromPolygon(lookfrom, ref vertices, ref triangles, ref p);
            // Only the faces made from this polygon end selected, since the selection was cleared
            // just before.
            foreach (int i in add.selectedFaces)
            {
                SelectFace(i);
            }
            Refresh();
        }

        /// <summary>
        /// Moves the selected vertices and those of the selected faces by a screen offset.
        /// </summary>
        public void MoveSelection(float dx, float dy)
        {
            // Example: three selected vertices and one selected face with two further vertices
            // give five ids, each moved by the same screen offset.
            List<int> ids = MovingVertices();
            if (ids.Count == 0)
            {
                Say("Select vertices or faces to move.");
                return;
            }
            // Face vertices are added to selMan only for the MoveVertices call and taken out
            // after, so the user's vertex selection is unchanged.
            List<int> added = ids.Except(selMan.GetSelectedVertices()).ToList();
            selMan.AddSelectedVertices(added);
            selMan.MoveVertices(lookfrom, ref vertices, true, true, true, dx, dy);
            foreach (int i in added)
            {
                selMan.RemoveVertex(i);
            }
            // The record keeps the view, offset and every moved id, so undo can move the same
            // vertices back in the same view plane.
            undoStack.MyPush(new myUndoMove("Move") { lookfrom = lookfrom, MoveX = true, MoveY = true, MoveZ = true, x = dx, y = dy, vertsIds = ids });
            Refresh();
        }

        public void MoveAlongNormal()
        {
            float d;
            if (selMan.NumberOfSelectedFaces == 0)
            {
                Say("Select faces first.");
                return;
            }
            if (!TryValue(out d))
            {
                return;
            }
            // One normal for all selected faces. Example: normal (0, 0, 1) and Value 20 add 20 to
            // Z of every moving vertex.
            Vertex n = selMan.AverageNormalFromSelectedFaces(ref vertices, ref triangles);
            // Selected vertices move too, not only those of the selected faces.
            List<int> ids = MovingVertices();
            foreach (int i in ids)
            {
                vertices[i].X += n.X * d;
                vertices[i].Y += n.Y * d;
                vertices[i].Z += n.Z * d;
            }
            // Pushed after the move, with the direction and distance the undo needs to reverse it.
            undoStack.MyPush(new myUndoMove("Move along normal") { MoveAlongDirection = true, x = n.X, y = n.Y, z = n.Z, dist = d, vertsIds = ids });
            Refresh();
        }

        /// <summary>
        /// Rotates by Value degrees about the view's axis through the vertices' centre of mass.
        /// </summary>
        public void RotateSelection()
        {
            // Vertices are selected ones plus those of selected faces; the depth axis is
            // untouched, so rotation stays in the view plane.
            float deg;
            List<int> ids = MovingVertices();
            if (ids.Count == 0)
            {
                Say("Select vertices or faces to rotate.");
                return;
            }
            if (!TryValue(out deg))
            {
                return;
            }
            // Pushed before any change, with a copy of the ids, so the record can hold the old
            // positions.
            undoStack.MyPush(new myUndoRotateAnyAxis(ref vertices, new List<int>(ids)));
            List<Vertex> list = ids.Select(i => vertices[i]).ToList();
            PointF c = Screen(VertexFunctions.CenterOfMassOfVertices(ref list));
            // Screen y points down, so positive degrees turn clockwise on screen. Example: centre
            // (0,0), point (10,0), 90 degrees gives (0,10), below the centre.
            double a = deg * Math.PI / 180;
            foreach (Vertex v in list)
            {
                PointF p = Screen(v);
                float x = p.X - c.X, y = p.Y - c.Y;
                SetScreen(v, c.X + (float)(x * Math.Cos(a) - y * Math.Sin(a)), c.Y + (float)(x * Math.Sin(a) + y * Math.Cos(a)));
            }
            Refresh();
        }

        /// <summary>
        /// Extrudes the selected faces by Value. The originals are kept and reversed, or removed;
        /// the new faces end selected.
        /// </summary>
        public void Extrude(bool removeOriginals)
        {
            float length;
            // Copied, because the selection is cleared and the faces removed further down.
            List<int> sel = new List<int>(selMan.GetSelectedFaces());
            if (sel.Count == 0)
            {
                Say("Select faces to extrude.");
                return;
            }
            if (!TryValue(out length))
            {
                return;
            }
            // Sorted so the new faces take the group of the lowest-indexed face and removal below
            // can run from the highest index.
            sel.Sort();
            string group = triangles[sel[0]].GroupName;
            int vc = vertices.Count, fc = triangles.Count;
            List<Triangle> deleted = null;
            if (removeOriginals)
            {
                deleted = new List<Triangle>();
                foreach (int i in sel)
                {
                    // Each removed face remembers its index so the undo record can put it back
                    // where it was.
                    triangles[i]._org_position = i;
                    deleted.Add(triangles[i]);
                }
            }
            clsExtrude ex = new clsExtrude(this, ref vertices, ref triangles, sel, length, group, AverageNormal, Eye(), TowardViewer, Spherical);
            // If clsExtrude added no faces the command ends here without touching the originals or
            // pushing undo.
            if (triangles.Count == fc)
            {
                return;
            }
            // New faces are held as objects, because removing originals below shifts their
            // indices.
            List<Triangle> caps = ex.newselectedfaces.Select(i => triangles[i]).ToList();
            // Removing from the highest index down keeps the remaining lower indices valid.
            for (int k = sel.Count - 1; k >= 0; k--)
            {
                if (removeOriginals)
                {
                    triangles.RemoveAt(sel[k]);
                }
                else
                {
                    // Kept originals are reversed so they face the other way from their new
                    // copies.
                    triangles[sel[k]].ReverseVertexOrder();
                }
            }
            undoStack.MyPush(new myUndoExtrude(deleted) { verts = vc, faces = fc, SelectedFaces = sel, Length = length, GroupName = group, Description = "Extrude" });
            ClearSelection();
            foreach (Triangle t in caps)
            {
                // IndexOf finds each new face's index after the removals.
                SelectFace(triangles.IndexOf(t));
            }
            Refresh();
        }

        bool NeedFaces()
        {
            // Shared guard for face commands: shows a message and returns false when no face is
            // selected.
            if (selMan.NumberOfSelectedFaces == 0)
            {
                Say("Select faces first.");
                return false;
            }
            return true;
        }

        public void DeleteFaces()
        {
            if (!NeedFaces())
            {
                return;
            }
            // Face objects are captured before deletion because the undo record needs them.
            List<Triangle> removed = selMan.GetSelectedFaces().Select(i => triangles[i]).ToList();
            selMan.DeleteSelectedFaces(ref triangles);
            undoStack.MyPush(new myUndoDeleteFaces(removed, null) { Description = "Delete faces" });
            Refresh();
        }

        /// <summary>
        /// Adds mirrored copies of the selected faces: 0 horizontal, 1 vertical, 2 depth.
        /// </summary>
        public void Mirror(int axis)
        {
            if (!NeedFaces())
            {
                return;
            }
            // The counts from before mirroring are pushed, since the mirrored copies are appended
            // to both lists.
            undoStack.MyPush(new myUndoFaces("Mirror", vertices.Count, triangles.Count));
            if (axis == 0)
            {
                selMan.MirrorFacesHorizontal(ref vertices, ref triangles, false);
            }
            else if (axis == 1)
            {
                selMan.MirrorFacesVertical(ref vertices, ref triangles);
            }
            else
            {
                selMan.MirrorFacesDepth(ref vertices, ref triangles);
            }
            Refresh();
        }

        public void FlipFaces()
        {
            if (NeedFaces())
            {
                // Flip and RotateIndices change the faces in place and push no undo entry.
                selMan.GetSelectedFaces().ForEach(i => triangles[i].ReverseVertexOrder());
                Refresh();
            }
        }

        public void RotateIndices()
        {
            if (NeedFaces())
            {
                selMan.GetSelectedFaces().ForEach(i => triangles[i].RotateIndicies());
                Refresh();
            }
        }

        public void RenameGroup()
        {
            if (NeedFaces())
            {
                // The Value text, not a number, is the new group name; nothing visible changes, so
                // there is no repaint.
                selMan.RenameSelectedGroups(ref triangles, Value);
            }
        }

        public string FaceInfoText()
        {
            float area = 0;
            foreach (int i in selMan.GetSelectedFaces())
            {
                // Heron's area per face, summed over the selection.
                area += triangles[i].HeronsAreaOfTriangle(ref vertices);
            }
            Vertex n = selMan.AverageNormalFromSelectedFaces(ref vertices, ref triangles);
            // Invariant culture keeps the decimal point the same on every system.
            return string.Format(CultureInfo.InvariantCulture, "Faces: {0}\nArea: {1:0.##}\nAverage normal: ({2:0.###}, {3:0.###}, {4:0.###})\nGroups: {5}",
                selMan.NumberOfSelectedFaces, area, n.X, n.Y, n.Z, string.Join(", ", selMan.GetSelectedGroups(ref triangles)));
        }

        public void FaceInfo()
        {
            if (NeedFaces())
            {
                Say(FaceInfoText());
            }
        }

        #endregion

        #region Outline and vertices

        public void FindBorderVertices()
        {
            if (!NeedFaces())
            {
                return;
            }
            // The vertex selection is replaced by the border vertices; the face selection stays.
            List<int> vids = FindBorders.GetBorders(this, ref triangles, selMan.GetSelectedFaces());
            selMan.ClearVertices(ref vertices);
            vids.ForEach(SelectVertex);
            Refresh();
        }

        public void SelectOutline()
        {
            if (!NeedFaces())
            {
                return;
            }
            clsEdgeSearch es = new clsEdgeSearch(ref vertices, triangles, selMan.GetSelectedFaces());
            // A null index list means no outline was found, and the vertex selection is left as it
            // was.
            if (es.Indicies == null)
            {
                Say("The selected faces have no outline.");
                return;
            }
            selMan.ClearVertices(ref vertices);
            es.Indicies.ForEach(SelectVertex);
            Refresh();
        }

        public List<FindEdgesFromFaces.stEdge> ShowEdges()
        {
            if (!NeedFaces())
            {
                return null;
            }
            List<int> sel = selMan.GetSelectedFaces();
            FindEdgesFromFaces fe = new FindEdgesFromFaces(ref vertices, ref triangles, ref sel);
            // Invalidate instead of Refresh, because Refresh would reset shownEdges before
            // painting.
            shownEdges = fe.edges;
            Invalidate();
            return fe.edges;
        }

        /// <summary>
        /// Closes the selected vertices, or the outline of the selected faces, with a fan of new
        /// faces, in their order around the view normal.
        /// </summary>
        public void MakeFace()
        {
            List<int> pts;
            // The faces' outline is used only when no vertex is selected; once any vertex is
            // selected the faces are ignored.
            if (selMan.NumberOfSelectedVertices == 0 && selMan.NumberOfSelectedFaces > 0)
            {
                pts = new clsEdgesToPoints(lookfrom, vertices, triangles, selMan.GetSelectedFaces()).vertexindex;
            }
            else
            {
                pts = new List<int>(selMan.GetSelectedVertices());
            }
            if (pts.Count < 3)
            {
                Say("Select three vertices or more, or faces.");
                return;
            }
            List<Vertex> list = pts.Select(i => vertices[i]).ToList();
            Vertex eye = new Vertex(Eye().X, Eye().Y, Eye().Z);
            Sorter3D sorter = new Sorter3D();
            // Points are sorted around their centre of mass as seen along the eye direction, so
            // the fan below does not cross itself.
            sorter.SetPTS(ref vertices, pts, eye, VertexFunctions.CenterOfMassOfVertices(ref list));
            List<int> order = sorter.Result.Select(p => p.SelectedID).ToList();
            undoStack.MyPush(new myUndoFaces("Make face", vertices.Count, triangles.Count));
            // A fan from the first sorted point: n points give n - 2 faces, e.g. 5 points give 3.
            for (int i = 1; i < order.Count - 1; i++)
            {
                Triangle t = new Triangle(order[0], order[i], order[i + 1], "Face");
                // A face whose normal points away from the viewer is reversed, so all new faces
                // face the current view.
                if (t.Normal2(ref vertices).DotProduct(eye) < 0)
                {
                    t.ReverseVertexOrder();
                }
                triangles.Add(t);
            }
            Refresh();
        }

        /// <summary>
        /// Selects every vertex that rays in several directions find inside the selected faces.
        /// </summary>
        public void SelectInside()
        {
            // Only vertices that are not on the selected faces are tested.
            if (!NeedFaces())
            {
                return;
            }
            // Seven fixed ray directions, each tilted off the axes, so a ray seldom runs exactly
            // along a face plane or an edge.
            Vertex[] dirs =
            {
                new Vertex(1, 0.13f, 0.07f), new Vertex(-1, 0.11f, -0.05f), new Vertex(0.09f, 1, 0.17f),
                new Vertex(-0.12f, -1, 0.08f), new Vertex(0.07f, -0.1f, 1), new Vertex(0.15f, 0.06f, -1),
                new Vertex(0.6f, 0.7f, -0.4f)
            };
            List<int> own = selMan.GetUniqueIndexVerticesFromSelectedFaces(ref vertices, ref triangles);
            for (int i = 0; i < vertices.Count; i++)
            {
                if (own.Contains(i))
                {
                    continue;
                }
                // One hit count per direction; _CalcFoundIntersections weighs the counts and sets
                // inside.
                List<int> counts = dirs.Select(d => CountHits(vertices[i], d)).ToList();
                List<clsCheckFoundIntersections.dta> found;
                bool inside;
                clsCheckFoundIntersections._CalcFoundIntersections(ref counts, out found, out inside);
                if (inside)
                {
                    SelectVertex(i);
                }
            }
            Refresh();
        }

        int CountHits(Vertex p, Vertex d)
        {
            // Ray p + s*d meets each face's plane at s = n.(P0 - p) / n.d. Example: plane z = 5,
            // normal (0,0,1), p at origin, d (0,0,1): s = 5, point (0,0,5).
            int hits = 0;
            foreach (int f in selMan.GetSelectedFaces())
            {
                Triangle t = triangles[f];
                Vertex n = t.NormalNotNormalized(ref vertices);
                float den = n.DotProduct(d);
                // A ray parallel to the face plane cannot hit it and would divide by almost zero,
                // so the face is skipped.
                if (Math.Abs(den) < 1e-9)
                {
                    continue;
                }
                float s = n.DotProduct(vertices[t.P0] - p) / den;
                // Only hits in front of p (s > 0) count, and only when the plane point lies inside
                // the triangle.
                if (s > 0 && Triangle.IsPointIn3DTriangle(p + s * d, vertices[t.P0], vertices[t.P1], vertices[t.P2]))
                {
                    hits++;
                }
            }
            return hits;
        }

        int NewIndex(Vertex o)
        {
            // Finds the same object first, then a vertex with exactly equal coordinates; -1 when
            // neither is in the list.
            int i = vertices.IndexOf(o);
            return i >= 0 ? i : vertices.FindIndex(v => v.X == o.X && v.Y == o.Y && v.Z == o.Z);
        }

        /// <summary>
        /// Points the faces (when asked) and the lines at the same vertices in the new list.
        /// </summary>
        void Reindex(List<Vertex> old, bool faces)
        {
            // faces is false for the callers whose selMan method is given the triangle list; there
            // only lines are remapped here.
            if (faces)
            {
                foreach (Triangle t in triangles)
                {
                    t.P0 = NewIndex(old[t.P0]);
                    t.P1 = NewIndex(old[t.P1]);
                    t.P2 = NewIndex(old[t.P2]);
                }
            }
            foreach (Lines l in lines)
            {
                l.vi0 = NewIndex(old[l.vi0]);
                l.vi1 = NewIndex(old[l.vi1]);
            }
            // Lines whose vertex has no match in the new list are dropped.
            lines.RemoveAll(l => l.vi0 < 0 || l.vi1 < 0);
            RebuildSelection();
            Refresh();
        }

        public int DeleteVertices()
        {
            if (selMan.NumberOfSelectedVertices == 0)
            {
                Say("Select vertices first.");
                return 0;
            }
            // A copy of the list before deletion, so Reindex can find each line's old vertex
            // object.
            List<Vertex> old = new List<Vertex>(vertices);
            int n = selMan.DeleteSelectedVertices(ref vertices, ref triangles);
            Reindex(old, false);
            Say(n + " vertices deleted.");
            return n;
        }

        public int RemoveUnused()
        {
            // Same snapshot step as DeleteVertices: old objects are kept so lines can be remapped.
            List<Vertex> old = new List<Vertex>(vertices);
            int n = selMan.RemoveUnusedVertices(ref vertices, ref triangles);
            Reindex(old, false);
            Say(n + " unused vertices removed.");
            return n;
        }

        public int RemoveDoubles()
        {
            // Repeated indices in the selection are removed before the vertex list itself is
            // merged.
            selMan.RemoveDublicateSelectedVertices(ref vertices);
            List<Vertex> old = vertices;
            int n = selMan.RemoveMultipleSameVertex(ref vertices);
            Reindex(old, true);
            Say(n + " double vertices removed.");
            return n;
        }

        public int MergeClose()
        {
            // The count shown counts vertices merged or dropped by CleanupVertices.
            List<Vertex> old = vertices;
            int n = selMan.CleanupVertices(ref vertices, ref triangles);
            Reindex(old, false);
            Say(n + " vertices merged or dropped.");
            return n;
        }

        #endregion

        #region Curves

        void AddCurve(List<Vertex> points, bool closed)
        {
            // New points go at the end, so existing indices stay valid.
            int start = vertices.Count;
            vertices.AddRange(points);
            // Example: 4 points open give 3 lines; closed gives 4, the last from start + 3 back to
            // start via the modulo.
            for (int i = 0; i < points.Count - (closed ? 0 : 1); i++)
            {
                lines.Add(new Lines(start + i, start + (i + 1) % points.Count));
            }
            Refresh();
        }

        /// <summary>
        /// The n points that Bezier3D fills in.
        /// </summary>
        static Vertex[] BlankPoints(int n)
        {
            // The length of this array also sets how many points Bezier3D returns.
            return Enumerable.Range(0, n).Select(k => new Vertex()).ToArray();
        }

        /// <summary>
        /// A Bezier curve of Value points with the selected vertices as control points.
        /// </summary>
        public void BezierCurve()
        {
            float count;
            List<int> sel = selMan.GetSelectedVertices();
            // Control points follow selection order.
            if (sel.Count < 2)
            {
                Say("Select two vertices or more as control points.");
                return;
            }
            if (!TryValue(out count))
            {
                return;
            }
            try
            {
                // Value is truncated and raised to at least 2; errors from the curve code are
                // shown as a message.
                AddCurve(new BezierCurve3D().Bezier3D(sel.Select(i => vertices[i]).ToArray(), BlankPoints(Math.Max(2, (int)count))), false);
            }
            catch (Exception ex)
            {
                Say(ex.Message);
            }
        }

        /// <summary>
        /// A closed spline through the selected vertices in the view plane, ten points a segment.
        /// </summary>
        public void ClosedSpline()
        {
            List<int> sel = selMan.GetSelectedVertices();
            if (sel.Count < 3)
            {
                Say("Select three vertices or more.");
                return;
            }
            // Knots are rounded to whole pixels because GetCurveControlPoints takes Point values.
            Point[] knots = sel.Select(i => Point.Round(Screen(vertices[i]))).ToArray();
            // All curve points get the average depth of the knots, so the spline is flat in the
            // view plane.
            float depth = sel.Average(i => Depth(vertices[i]));
            PointF[] first, second;
            ClosedBezierSpline.GetCurveControlPoints(knots, out first, out second);
            List<Vertex> points = new List<Vertex>();
            BezierCurve3D bezier = new BezierCurve3D();
            for (int i = 0; i < knots.Length; i++)
            {
                // Segment i runs from knot i to the next knot, wrapping from the last to the
                // first, with first[i] and second[j] as inner control points.
                int j = (i + 1) % knots.Length;
                Vertex[] b = { Model(knots[i], depth), Model(first[i], depth), Model(second[j], depth), Model(knots[j], depth) };
                // 11 samples are taken and the last dropped, since it equals the next segment's
                // first point; n knots give 10n points.
                points.AddRange(bezier.Bezier3D(b, BlankPoints(11)).Take(10));
            }
            AddCurve(points, true);
        }

        public void Circle3()
        {
            List<int> sel = selMan.GetSelectedVertices();
            // Exactly three, used in selection order; the first sets where the circle starts.
            if (sel.Count != 3)
            {
                Say("Select exactly three vertices.");
                return;
            }
            Vertex v0 = vertices[sel[0]], v1 = vertices[sel[1]], v2 = vertices[sel[2]];
            clsCircle3D c;
            try
            {
                // Points clsCircle3D cannot fit a circle to throw InvalidOperationException, which
                // becomes a message.
                c = new clsCircle3D(v0, v1, v2);
            }
            catch (InvalidOperationException ex)
            {
                Say(ex.Message);
                return;
            }
            Vertex center = c.Center;
            // The circle is drawn around the normal of the three points, starting from v0.
            Vertex n = Triangle.Normal(v0, v1, v2);
            AddCurve(new clsCircleFromNormal(center, center + n, center, v0 - center).lst, true);
        }

        #endregion

        #region 3D view

        public void Show3DView()
        {
            // The view is disposed when Run returns.
            using (View3D view = new View3D(this))
            {
                view.Run(30);
            }
        }

        public void ChooseTexture()
        {
            // Only the file path is kept; cancelling leaves the earlier path.
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp|All files|*.*" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    texturePath = dlg.FileName;
                }
            }
        }

        #endregion

        #region Cube

        static Color LetterColor(char c)
        {
            // The letter's position in "GOBRYW" picks the colour; any other letter gives index -1
            // and an exception.
            return new[] { Color.Green, Color.Orange, Color.Blue, Color.Red, Color.Yellow, Color.White }["GOBRYW".IndexOf(c)];
        }

        char SquareLetter(string group)
        {
            // The group name must be a square number; int.Parse throws on any other name.
            return cube.GetColor(new[] { cube.GetRuteIndex(int.Parse(group)) })[0];
        }

        /// <summary>
        /// A new solved cube, shown as its flat net: two triangles a square, grouped by the
        /// square's number.
        /// </summary>
        public void NewCube()
        {
            // Everything is reset, including undo history and marks, because old indices mean
            // nothing on the new mesh.
            cube = new RubikCubeString();
            vertices.Clear();
            triangles.Clear();
            lines.Clear();
            undoStack.Clear();
            undoTop = "";
            markedPiece = null;
            selMan = new SelectionManager();
            const int size = 40;
            int n = 0;
            // A 9 by 12 grid of 40-pixel cells; IsNetSquare keeps the net's squares, numbered n in
            // row-major order.
            for (int row = 0; row < 9; row++)
            {
                for (int col = 0; col < 12; col++)
                {
                    if (!RubikCubeString.IsNetSquare(row, col))
                    {
                        continue;
                    }
                    // Example: row 0, column 3 starts at (140, 40); the 1-pixel inset leaves a
                    // 2-pixel gap between squares.
                    float x = 20 + col * size, y = 40 + row * size;
                    int k = vertices.Count;
                    vertices.Add(new Vertex(x + 1, y + 1, 0));
                    vertices.Add(new Vertex(x + size - 1, y + 1, 0));
                    vertices.Add(new Vertex(x + size - 1, y + size - 1, 0));
                    vertices.Add(new Vertex(x + 1, y + size - 1, 0));
                    Color c = LetterColor(SquareLetter(n.ToString()));
                    // Both halves share corners k and k+2, splitting the square along that
                    // diagonal.
                    triangles.Add(new Triangle(k, k + 2, k + 1, n.ToString(), c));
                    triangles.Add(new Triangle(k, k + 3, k + 2, n.ToString(), c));
                    n++;
                }
            }
            SetView(enLookFrom.Front);
        }

        /// <summary>
        /// Colours the net's squares from the cube's letters.
        /// </summary>
        public void ShowCubeColors(SendAllColors e)
        {
            // Colours are first laid out by sticker index from the 54 letters, then each face
            // looks up its square through GetRuteIndex.
            Color[] bySticker = new Color[54];
            for (int i = 0; i < 54; i++)
            {
                char2 c = e.GetColor(i);
                bySticker[c.index] = LetterColor(c.c);
            }
            foreach (Triangle t in triangles)
            {
                t.Color = bySticker[e.RubikCube.GetRuteIndex(int.Parse(t.GroupName))];
            }
            Refresh();
        }

        bool NeedSquares()
        {
            if (cube == null)
            {
                Say("Make a new cube first.");
                return false;
            }
            return NeedFaces();
        }

        public void MarkPiece()
        {
            // Checks for a cube, then for selected faces.
            if (NeedSquares())
            {
                List<string> groups = selMan.GetSelectedGroups(ref triangles);
                markedPiece = string.Join(", ", groups);
                // Colour comes from the first selected group only.
                markedColor = SquareLetter(groups[0]);
                // The selection is cleared so the second piece can be picked.
                ClearSelection();
                Refresh();
            }
        }

        /// <summary>
        /// Swaps the marked piece with the selected one through RCSwapCorners, which asks first.
        /// </summary>
        public void SwapWithMarked()
        {
            if (!NeedSquares())
            {
                return;
            }
            if (markedPiece == null)
            {
                Say("Mark a piece first.");
                return;
            }
            List<string> groups = selMan.GetSelectedGroups(ref triangles);
            // Swap reads these static fields, so all are set before the call; act is reset so only
            // this call's result counts.
            RCSwapCorners.RC = cube;
            RCSwapCorners.Sel1Color = markedColor;
            RCSwapCorners.Sel2Color = SquareLetter(groups[0]);
            RCSwapCorners.act = "";
            RCSwapCorners.Swap(markedPiece, string.Join(", ", groups));
            // The net is recoloured only when Swap reports "Handled".
            if (RCSwapCorners.act == "Handled")
            {
                ShowCubeColors(new SendAllColors(cube));
            }
            // The mark is cleared whatever the outcome.
            markedPiece = null;
            ClearSelection();
            Refresh();
        }

        /// <summary>
        /// Solves the white cross and the green-orange pair, shows the moves and the cube they
        /// leave.
        /// </summary>
        public void SolveCube()
        {
            if (cube == null)
            {
                Say("Make a new cube first.");
                return;
            }
            // The solver takes all 54 letters in lower case; Cross and F2L then run in turn on the
            // same solver state.
            FridrichSolver solver = new FridrichSolver(cube.GetColor(Enumerable.Range(0, 54).ToArray()).ToLower());
            Cross.Solve(solver);
            // A non-zero error after the cross stops before F2L and leaves the cube and solution
            // as they were.
            if (solver.ErrorCode != 0)
            {
                Say("The cube has no white cross to solve (error " + solver.ErrorCode + ").");
                return;
            }
            F2L.Solve(solver);
            solution = solver.Solution.Trim();
            // The cube is rebuilt from the solver's final state in upper case, so later cube
            // commands start from the solved position.
            cube = new RubikCubeString(new string(solver.Cube).ToUpper());
            ShowCubeColors(new SendAllColors(cube));
            Say("Moves: " + solution);
        }

        #endregion
    }
}
