/*
 * Traces the outline of a set of selected triangle faces as an ordered list of vertex ids, drawing
 * each step on the form with short pauses. GetBorders stores the form and mesh in static fields,
 * clears every face's Traversed flag, and picks the first selected face with fewer than three
 * selected edge neighbours. IsBorderTriangle then sets curTriangle and an open start edge
 * VIDStart→VIDEnd. From VIDEnd the walk calls GetNextVertexIndex again and again: it gathers the
 * faces around the current vertex, lets FindNext choose the next face, and steps to a vertex of
 * that face, marking faces Traversed. Because the state is static, GetBorders must run before any
 * helper, and each call overwrites the previous walk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VertexShow
{
    public static class FindBorders
    {
        /// <summary>
        /// The whole mesh, indexed by the ids in selfaces; GetBorders sets it and every neighbour
        /// lookup searches it.
        /// </summary>
        private static List<Triangle> triangles;
        /// <summary>
        /// The face the walk is on; IsBorderTriangle sets it when it finds a border face, and
        /// GetNextVertexIndex moves it forward.
        /// </summary>
        private static Triangle curTriangle;
        /// <summary>
        /// Start and end of the open edge the walk begins on; GetBorders shifts them along as
        /// vertices are found.
        /// </summary>
        private static int VIDStart;
        private static int VIDEnd;

        private static Form1 form1;
        /// <summary>
        /// Vertex ids in walk order; they are returned to the caller and checked for repeats to
        /// close the loop.
        /// </summary>
        private static List<int> vids;
        public static List<int> GetBorders(Form1 form1, ref List<Triangle> tri, List<int> selfaces)
        {
            FindBorders.form1 = form1;
            triangles = tri;

            // Flags left by an earlier call would otherwise make GetNextVertexIndex end the walk
            // at once.
            foreach (Triangle t in triangles)
                t.Traversed = false;
            vids = new List<int>();
            bool first = false;
            Triangle tx = null;
            // Stops at the first selected face that IsBorderTriangle accepts and leaves it in tx;
            // that call also sets curTriangle, VIDStart and VIDEnd. With no such face, the empty
            // list is returned.
            for (int i = 0; !first && i < selfaces.Count; i++)
            {
                 tx = triangles[selfaces[i]];
                first =  IsBorderTriangle(tx);
            }
            if (first)
            {

                curTriangle = tx;
                curTriangle.Traversed = true;
                DisplayVertex(VIDStart, Brushes.White, 100);
                DisplayVertex(VIDEnd, Brushes.Blue, 100);
                // VIDEnd goes in first; VIDStart is not added here and only enters the list if the
                // walk comes back round to it.
                vids.Add(VIDEnd);
                int vid = GetNextVertexIndex(VIDEnd);

                DisplayVertex(vid, Brushes.Blue, 100);

                // Ends on -1 or when a vertex repeats. Example: with start edge 1→2 and steps 3,
                // 4, 1, 2, vids becomes [2, 3, 4, 1], and the second 2 breaks the loop.
                while (vid != -1 && curTriangle != null)
                {
                    if (vids.Contains(vid))
                        break;
                    vids.Add(vid);
                    vid = GetNextVertexIndex(vid);
                    VIDStart = VIDEnd;
                    VIDEnd = vid;
                    if(vid>-1)
                     DisplayVertex(vid, Brushes.Blue, 100);
                }


            }
            return vids;
        }
        
       
        private static void Sleep(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
        /// <summary>
        /// Draws vertex n on the form, then blocks the calling thread for the given time so each
        /// step stays visible.
        /// </summary>
        private static void DisplayVertex(  int n, Brush br, int milliseconds)
        {

            form1.DisplayVertex( n, br);
            Sleep(milliseconds);
        }
        /// <summary>
        /// True when edge n of tx (0: P0-P1, 1: P1-P2, 2: P2-P0) matches any edge of t in either
        /// direction. False when tx and t are the same object or tx is not Selected; only tx's
        /// selection is checked, so argument order matters. Example: tx (5,3,9), t (3,5,7), n=0:
        /// tx's P0-P1 is (5,3), which equals t's P1-P0, so the result is true.
        /// </summary>
        public static bool SharesEdge(Triangle tx, Triangle t, int n)
        {
            bool ret = false;
            switch (n)
            {
                case 0:
                    {
                        if (tx == t)
                            return false;
                        if (!tx.Selected)
                            return false;
                        // The first three terms match t's edges in the same winding, the last
                        // three in reverse.
                        ret = (tx.P0 == t.P0 && tx.P1 == t.P1) || (tx.P0 == t.P1 && tx.P1 == t.P2) || (tx.P0 == t.P2 && tx.P1 == t.P0) ||
                        (tx.P0 == t.P1 && tx.P1 == t.P0) || (tx.P0 == t.P2 && tx.P1 == t.P1) || (tx.P0 == t.P0 && tx.P1 == t.P2);
                    }
                    break;
                case 1:
                    {
                        if (tx == t)
                            return false;
                        if (!tx.Selected)
                            return false;
                        ret = (tx.P1 == t.P0 && tx.P2 == t.P1) || (tx.P1 == t.P1 && tx.P2 == t.P2) || (tx.P1 == t.P2 && tx.P2 == t.P0) ||
                             (tx.P1 == t.P1 && tx.P2 == t.P0) || (tx.P1 == t.P2 && tx.P2 == t.P1) || (tx.P1 == t.P0 && tx.P2 == t.P2);
                    }
                    break;
                case 2:
                    {
                        if (tx == t)
                            return false;
                        if (!tx.Selected)
                            return false;
                        ret = (tx.P2 == t.P0 && tx.P0 == t.P1) || (tx.P2 == t.P1 && tx.P0 == t.P2) || (tx.P2 == t.P2 && tx.P0 == t.P0) ||
                        (tx.P2 == t.P1 && tx.P0 == t.P0) || (tx.P2 == t.P2 && tx.P0 == t.P1) || (tx.P2 == t.P0 && tx.P0 == t.P2);
                    }
                    break;


            }


            return ret;
        }
        /// <summary>
        /// Selected faces other than t whose edge n lies on any edge of t; n picks the candidate's
        /// edge, not t's.
        /// </summary>
        private static List<Triangle> NeighboursOnEdge(Triangle t, int n)
        {
            return triangles.FindAll(tx => SharesEdge(tx, t, n));
        }
        
        /// <summary>
        /// Returns true when fewer than three distinct selected faces share an edge with t. In that
        /// case it makes t the current face, picks an open edge of t as VIDStart→VIDEnd and draws
        /// it. Merging the three lists with IndexOf counts a face once even if it matches on
        /// several edges.
        /// </summary>
        private static bool IsBorderTriangle(Triangle t)
        {
            List<int> ids = new List<int>();
            List<Triangle> t0 = NeighboursOnEdge(t, 0);
            List<Triangle> t1 = NeighboursOnEdge(t, 1);
            List<Triangle> t2 = NeighboursOnEdge(t, 2);

            List<Triangle> neighbours = new List<Triangle>();

            foreach (Triangle tx in t0)
                neighbours.Add(tx);
            foreach (Triangle tx in t1)
                if (neighbours.IndexOf(tx) == -1)
                    neighbours.Add(tx);
            foreach (Triangle tx in t2)
                if (neighbours.IndexOf(tx) == -1)
                    neighbours.Add(tx);



            if (neighbours.Count < 3)
            {
                curTriangle = t;
                foreach (Triangle tx in neighbours)
                {
                    if (ids.IndexOf(tx.P0) == -1)
                        ids.Add(tx.P0);
                    if (ids.IndexOf(tx.P1) == -1)
                        ids.Add(tx.P1);
                    if (ids.IndexOf(tx.P2) == -1)
                        ids.Add(tx.P2);
                }
                // With no selected neighbour every edge is open, and the walk starts on P0-P1.
                if (neighbours.Count == 0)
                {
                    form1.DisplayLine(t.P0, t.P1);
                    VIDStart = t.P0;
                    VIDEnd = t.P1;
                }
                if (neighbours.Count > 0)
                {
                    // s names which of t's edges are shared, in neighbour order. Each branch below
                    // picks an edge outside that set; for example, "t0t1" (P0-P1 and P1-P2 shared)
                    // leaves P2-P0.
                    string s = FindEdge(neighbours, t);
                    if (s == "t0")
                    {
                        form1.DisplayLine(t.P1, t.P2);
                        VIDStart = t.P1;
                        VIDEnd = t.P2;
                        


                    }
                    if (s == "t1")
                    {
                        form1.DisplayLine(t.P0, t.P1);
                        VIDStart = t.P0;
                        VIDEnd = t.P1;
                       

                    }
                    if (s == "t2")
                    {
                        form1.DisplayLine(t.P1, t.P2);
                        VIDStart = t.P1;
                        VIDEnd = t.P2;
                       

                    }


                    if (s == "t0t1")
                    {
                        form1.DisplayLine(t.P2, t.P0);
                        VIDStart = t.P2;
                        VIDEnd = t.P0;
                       

                    }

                    if (s == "t0t2")
                    {
                        form1.DisplayLine(t.P1, t.P2);
                        VIDStart = t.P1;
                        VIDEnd = t.P2;
                       

                    }
                    if (s == "t1t0")
                    {
                        form1.DisplayLine(t.P2, t.P0);
                        VIDStart = t.P2;
                        VIDEnd = t.P0;
                       

                    }
                    if (s == "t1t2")
                    {
                        form1.DisplayLine(t.P0, t.P1);
                        VIDStart = t.P0;
                        VIDEnd = t.P1;
                       

                    }
                    if (s == "t2t0")
                    {
                        form1.DisplayLine(t.P1, t.P2);
                        VIDStart = t.P1;
                        VIDEnd = t.P2;
                       

                    }
                    if (s == "t2t1")
                    {
                        form1.DisplayLine(t.P0, t.P1);
                        VIDStart = t.P0;
                        VIDEnd = t.P1;
                       

                    }

                }





            }
            return neighbours.Count < 3;
        }

        /// <summary>
        /// Builds a code for which of t's edges each neighbour touches, appending t0, t1 or t2 per
        /// match, and marks the neighbours' vertices yellow. t is passed first to SharesEdge, so an
        /// unselected t yields an empty string and no branch in IsBorderTriangle fires.
        /// </summary>
        private static string FindEdge(List<Triangle> neighbours, Triangle t)
        {
            string s = "";
            for (int i = 0; i < neighbours.Count; i++)
            {
                Triangle tx = neighbours[i];
                form1.DisplayVertex(tx.P0, Brushes.Yellow);
                form1.DisplayVertex(tx.P1, Brushes.Yellow);
                form1.DisplayVertex(tx.P2, Brushes.Yellow);

                bool c0 = FindBorders.SharesEdge(t, tx, 0);
                bool c1 = FindBorders.SharesEdge(t, tx, 1);
                bool c2 = FindBorders.SharesEdge(t, tx, 2);


                if (c0) s += "t0";
                if (c1) s += "t1";
                if (c2) s += "t2";



            }
            return s;
        }
        /// <summary>
        /// Redraws the form, shows t in white, then shows each face of lst in green, pausing half a
        /// second per face.
        /// </summary>
        private static void Test(Triangle t, List<Triangle> lst)
        {
            form1.Refresh();

            form1.DisplayTest(t, Brushes.White);
            foreach (Triangle tx in lst)
            {
                form1.DisplayTest(tx, Brushes.Green);
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// True when tx is a selected face other than t with an edge on one of t's edges.
        /// </summary>
        private static bool IsNeighbour(Triangle tx, Triangle t)
        {
            return SharesEdge(tx, t, 0) || SharesEdge(tx, t, 1) || SharesEdge(tx, t, 2);
        }
        /// <summary>
        /// Returns the first face in lst that IsNeighbour accepts against t, or null.
        /// </summary>
        private static Triangle FindNextTriangle(List<Triangle> lst, Triangle t)
        {

            foreach (Triangle tx in lst)
            {
                if (IsNeighbour(tx, t))
                    return tx;
            }
            return null;
        }
        private static void showListOfTriangles(List<Triangle> lst, int milliseconds)
        {
            form1.Refresh();
            foreach (Triangle tx in lst)
            {
                form1.DisplayTest(tx, Brushes.Green);
                System.Threading.Thread.Sleep(milliseconds);
            }
        }
        private static void showTriangle( Triangle t, Brush br,int milliseconds)
        {

            form1.DisplayTest(t, br);
            System.Threading.Thread.Sleep(milliseconds);
        }
        /// <summary>
        /// True when tx uses vertex id n at any corner.
        /// </summary>
        private static bool FindNeighbours(Triangle tx, int n)
        {
            return tx.P0 == n || tx.P1 == n || tx.P2 == n;

        }
        private static bool HasCommonEdge(Triangle t1, Triangle t2)
        {
            return SharesEdge(t1, t2, 0) || SharesEdge(t1, t2, 1) || SharesEdge(t1, t2, 2);

        }
        /// <summary>
        /// Chooses the face to step into from the faces around the current vertex. It removes the
        /// current face from lst, a change the caller sees, then splits the rest into selected (l0)
        /// and unselected (l1) faces. With only selected faces left, it returns the one that does
        /// not share an edge with curTriangle; otherwise it looks for a selected face bordering an
        /// unselected one. A lone face in lst is returned as is.
        /// </summary>
        private static Triangle FindNext(List<Triangle> lst)
        {
            Triangle ret = null;
            if (lst.Count == 1)
                return lst[0];


            // Matched by corner ids rather than by reference; if none matches, Remove(null) leaves
            // lst unchanged.
            Triangle cur = lst.Find(tx => tx.P0 == curTriangle.P0 && tx.P1 == curTriangle.P1 && tx.P2 == curTriangle.P2);
            lst.Remove(cur);
            List<Triangle> l0 = lst.FindAll(tx => tx.Selected);
            List<Triangle> l1 = lst.FindAll(tx => !tx.Selected);

            if (l1.Count == 0 && l0.Count == 1)
            {
                return l0[0];
            }
            else if (l1.Count == 0 && l0.Count > 1)
            {

                // Of the first two faces, the one edge-adjacent to curTriangle is passed over and
                // the other is returned. When neither is adjacent, the code falls through to the
                // search below, which finds nothing because l1 is empty.
                if (l0.Count >= 2)
                {
                    Triangle ta = l0[0];
                    Triangle tb = l0[1];
                    showTriangle(ta, Brushes.White, 100);
                    showTriangle(tb, Brushes.Gray, 100);
                    showTriangle(curTriangle, Brushes.Blue, 100);
                    if (FindBorders.SharesEdge(ta, curTriangle, 0) || FindBorders.SharesEdge(ta, curTriangle, 1) || FindBorders.SharesEdge(ta, curTriangle, 2))
                        return tb;
                    if (FindBorders.SharesEdge(tb, curTriangle, 0) || FindBorders.SharesEdge(tb, curTriangle, 1) || FindBorders.SharesEdge(tb, curTriangle, 2))
                        return ta;
                }
            }


            // Takes the first selected face that shares an edge with an unselected face;
            // HasCommonEdge needs t0 to be selected, which l0 guarantees.
            bool found = false;
            foreach (Triangle t0 in l0)
            {
                foreach (Triangle t1 in l1)
                {
                    showTriangle(t0, Brushes.White, 100);
                    showTriangle(t1, Brushes.LightGray, 100);
                    if (HasCommonEdge(t0, t1))
                    {

                        ret = t0;
                        found = true;
                    }
                    if (found)
                        break;
                }
                if (found)
                    break;
            }
            // With no such pair, a single selected face is still accepted; otherwise the null
            // result makes the caller stop with -1.
            if (ret == null)
            {
                foreach (Triangle t in l0)
                    showTriangle(t, Brushes.White, 100);
                foreach (Triangle t in l1)
                    showTriangle(t, Brushes.Gray, 100);
                showTriangle(curTriangle, Brushes.Blue, 100);
                if (l0.Count == 1)
                    ret = l0[0];
            }

            return ret;
        }
        /// <summary>
        /// Steps from vertex n to the next outline vertex. All faces using n, selected or not, are
        /// shown and passed to FindNext; the chosen face becomes curTriangle. The result is the
        /// vertex after n in that face, or the corner of that face opposite the edge it shares with
        /// the old current face. Returns -1 when no face is chosen or a face repeats.
        /// </summary>
        private static int GetNextVertexIndex(int n)
        {

            showTriangle(curTriangle, Brushes.LightGreen, 100);
            List<Triangle> lst =  triangles.FindAll(tx => FindNeighbours(tx, n));
            if (lst.Count > 0)
               showListOfTriangles  ( lst, 100);
            

            
            Triangle ret = FindNext(lst);



            if (ret == null)
            {
                foreach (Triangle tt in lst)

                    showTriangle(tt, Brushes.White, 100);
                showTriangle(curTriangle, Brushes.Blue, 100);

                MessageBox.Show("tt == null0");
                return -1;
            }
                

            showTriangle(ret, Brushes.Cornsilk, 100);
            // n0 keeps the incoming vertex, while n becomes the result and stays -1 until a rule
            // below sets it.
            int n0 = n;
            n = -1;

            // Staying on the same face moves one corner along P0→P1→P2; for example, ret (5,8,9)
            // with n=8 gives 9. Otherwise the result is ret's corner opposite its edge shared with
            // curTriangle: ret (5,3,9) against cur (3,5,7) shares P0-P1 and gives 9.
            if (ret == curTriangle)
            {
                if (ret.P0 == n0)
                    n = ret.P1;
                if (ret.P1 == n0)
                    n = ret.P2;
                if (ret.P2 == n0)
                    n = ret.P0;
            }
            else if (FindBorders.SharesEdge(ret, curTriangle, 0))
                n = ret.P2;
            else if (FindBorders.SharesEdge(ret, curTriangle, 1))
                n = ret.P0;
            else if (FindBorders.SharesEdge(ret, curTriangle, 2))
                n = ret.P1;

            // When ret does not touch curTriangle along an edge, the same opposite-corner rule is
            // tried against the selected faces around curTriangle, then against their neighbours.
            // In each loop a later match overwrites an earlier one.
            if (n == -1)
            {
                    List<Triangle> l = triangles.FindAll(tx => FindBorders.SharesEdge(tx, curTriangle, 0) || FindBorders.SharesEdge(tx, curTriangle, 1) || FindBorders.SharesEdge(tx, curTriangle, 2));
                    foreach (Triangle t in l)
                    {

                        if (FindBorders.SharesEdge(ret, t, 0))
                            n = ret.P2;
                        else if (FindBorders.SharesEdge(ret, t, 1))
                            n = ret.P0;
                        else if (FindBorders.SharesEdge(ret, t, 2))
                            n = ret.P1;
                    }
                    if (n == -1)
                    {
                       foreach(Triangle tx in l)
                        {
                            List<Triangle> ts = triangles.FindAll(tt=> FindBorders.SharesEdge(tt, tx, 0) || FindBorders.SharesEdge(tt, tx, 1) || FindBorders.SharesEdge(tt, tx, 2));
                            foreach (Triangle t in ts)
                            {

                                if (FindBorders.SharesEdge(ret, t, 0))
                                    n = ret.P2;
                                else if (FindBorders.SharesEdge(ret, t, 1))
                                    n = ret.P0;
                                else if (FindBorders.SharesEdge(ret, t, 2))
                                    n = ret.P1;
                            }
                        }




                        // If n is still -1, the faces involved are drawn, a message is shown, and
                        // -1 passes on to the caller.
                        if (n == -1)
                        {
                            form1.Refresh();
                            showTriangle(ret, Brushes.White, 100);
                            foreach (Triangle t in l)
                                showTriangle(t, Brushes.Gray, 100);
                            showTriangle(curTriangle, Brushes.Blue, 100);
                            MessageBox.Show("n = -1");

                        }

                     }
            }





            DisplayVertex(n, Brushes.Blue, 100);
            // curTriangle moves on before the Traversed check, so a stop leaves the walk on the
            // revisited face.
            curTriangle = ret;
            // A revisited face ends the walk, unless lst holds one face: the vertex's only face, or
            // the one face left once FindNext took the current face out, so that a two-face
            // outline can come back to its first face and close.
            if (  lst.Count != 1 && curTriangle.Traversed == true)
                return -1;
            
           curTriangle.Traversed = true;

                   return n;
        }

    }
}
