/*
 * Extrudes a set of selected triangles. The constructor picks one offset direction: either the
 * normalized average of the face normals, or the first face with a usable normal, optionally
 * flipped toward the viewer. In sphere mode it instead uses a per-vertex direction away from a
 * centre point. It then adds a moved copy of each face to the mesh lists. FindEdges reduces the
 * old and new faces to their outline edges, and MakeFacesBetweenEdges joins matching outline edges
 * with pairs of side triangles. The verts and faces lists are edited in place, and the indexes of
 * the new top faces are left in newselectedfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using OpenTK;
using Rectangle = System.Drawing.Rectangle;

namespace VertexShow
{
    public class clsExtrude
    {
        /// <summary>
        /// Indexes into faces of the moved copies, one per extruded face, in the order of
        /// FacesToExtrude; only the extruding constructor fills it.
        /// </summary>
        public List<int> newselectedfaces = new List<int>();

        /// <summary>
        /// An undirected outline edge held by its two endpoint vertices, plus the group of the face
        /// it came from; matching goes by position only, through SameEdge.
        /// </summary>
        public struct Edge
        {
            public Vertex a;
            public Vertex b;
            public string GroupName;
        };

        public clsExtrude()
        {

        }

        /// <summary>
        /// FacesToExtrude must hold at least one index, because an empty list makes Average throw
        /// or makes FacesToExtrude[0] go out of range. length is the distance moved along a unit
        /// direction, so a negative length moves the copy the other way.
        /// </summary>
        public clsExtrude(Form1 frm, ref List<Vertex> verts, ref List<Triangle> faces, List<int> FacesToExtrude, float length, string GroupName, bool CalcAverageNormal, Vector3 view, bool useNormalToFront, bool ExtractSphere)
        {
            Vertex v;
            Vector3 normal = Vector3.Zero;
            if (CalcAverageNormal)
            {
                List<float> fx = new List<float>();
                List<float> fy = new List<float>();
                List<float> fz = new List<float>();
                foreach (int i in FacesToExtrude)
                {
                    normal = faces[i].Normal(ref verts, true);
                    fx.Add(normal.X);
                    fy.Add(normal.Y);
                    fz.Add(normal.Z);

                }
                // The average is normalized again, so each vertex moves the full length. For
                // example, normals (1,0,0) and (0,1,0) average to (0.5,0.5,0), which becomes
                // (0.707,0.707,0).
                normal = new Vector3(fx.Average(), fy.Average(), fz.Average());
                normal.Normalize();
            }
            else
            {
                // Tries faces in list order until one gives a normal whose X is not NaN; if none
                // does, the loop stops at the end of the list and the NaN check below exits.
                int f = 0;
                Triangle tr;
                //find a good face
                do
                {
                    tr = faces[FacesToExtrude[f]];
                    normal = tr.Normal(ref verts, true);
                    f++;
                }
                while (float.IsNaN(normal.X) && f < FacesToExtrude.Count);
                //once a good face is found, calculate the front vector
                if (useNormalToFront)
                {
                    // Flipping is judged on tr, the face the search stopped on, and the resulting
                    // normal is then used for every face.
                    if (!tr.IsNormalFacingFront(ref verts, view))
                    {
                        normal = -normal;
                    }
                }
            }

            // An average can cancel to zero, for example when two selected faces point in opposite
            // directions, and normalizing it gives NaN. A zero normal would leave the new faces on
            // top of the old ones.
            if (float.IsNaN(normal.X) || normal == Vector3.Zero)
            {
                MessageBox.Show("Could not calculate normal to faces!");
                return;
            }


            // Everything appended to faces from here on belongs to the extrusion, and this mark
            // lets the new top faces be gathered below.
            int firstNewFace = faces.Count;


            Vertex vCenterSphere = null;
            if (ExtractSphere)
            {
                // In sphere mode the single normal must still pass the check above, but each
                // vertex is then moved along its own direction from this centre point.
                vCenterSphere = frm.GetCenterOfMassSelFaces(null);
            }
            foreach (int index in FacesToExtrude)
            {
                // New vertices of this face are appended from verts.Count onward, so the first one
                // added gets newIndex1 and the second gets newIndex1 + 1.
                int newIndex1 = verts.Count;

                Triangle tr = faces[index];
                Triangle nt = null;

                float x; float y; float z; float tu; float tv;

                x = verts[tr.P0].X; y = verts[tr.P0].Y; z = verts[tr.P0].Z; tu = verts[tr.P0].u; tv = verts[tr.P0].v;
                if (ExtractSphere)
                {
                    normal.X = verts[tr.P0].X - vCenterSphere.X;
                    normal.Y = verts[tr.P0].Y - vCenterSphere.Y;
                    normal.Z = verts[tr.P0].Z - vCenterSphere.Z;
                    normal.Normalize();
                }
                v = new Vertex(x + length * normal.X, y + length * normal.Y, z + length * normal.Z, tu, tv);
                // A moved point that lands exactly on an existing vertex position, old or new,
                // reuses that index instead of adding a duplicate, so neighbouring faces share
                // their moved corners. With length 0, every moved point matches its source vertex.
                int newPoint0 = verts.FindIndex(vx => vx.X == v.X && vx.Y == v.Y && vx.Z == v.Z);

                if (newPoint0 == -1)
                    verts.Add(v);

                x = verts[tr.P1].X; y = verts[tr.P1].Y; z = verts[tr.P1].Z; tu = verts[tr.P1].u; tv = verts[tr.P1].v;
                if (ExtractSphere)
                {
                    normal.X = verts[tr.P1].X - vCenterSphere.X;
                    normal.Y = verts[tr.P1].Y - vCenterSphere.Y;
                    normal.Z = verts[tr.P1].Z - vCenterSphere.Z;
                    normal.Normalize();
                }
                v = new Vertex(x + length * normal.X, y + length * normal.Y, z + length * normal.Z, tu, tv);
                int newPoint1 = verts.FindIndex(vx => vx.X == v.X && vx.Y == v.Y && vx.Z == v.Z);

                if (newPoint1 == -1)
                    verts.Add(v);

                x = verts[tr.P2].X; y = verts[tr.P2].Y; z = verts[tr.P2].Z; tu = verts[tr.P2].u; tv = verts[tr.P2].v;
                if (ExtractSphere)
                {
                    normal.X = verts[tr.P2].X - vCenterSphere.X;
                    normal.Y = verts[tr.P2].Y - vCenterSphere.Y;
                    normal.Z = verts[tr.P2].Z - vCenterSphere.Z;
                    normal.Normalize();
                }
                v = new Vertex(x + length * normal.X, y + length * normal.Y, z + length * normal.Z, tu, tv);
                int newPoint2 = verts.FindIndex(vx => vx.X == v.X && vx.Y == v.Y && vx.Z == v.Z);

                if (newPoint2 == -1)
                    verts.Add(v);

                // Each of the eight found/new combinations maps found corners to their existing
                // index and new corners, in P0, P1, P2 order, to consecutive appended indexes. For
                // example, P0 found at 5 with P1 and P2 new gives (5, newIndex1, newIndex1 + 1).
                // Corner order is kept so the copy winds the same way as its source.
                if (newPoint0 == -1 && newPoint1 == -1 && newPoint2 == -1)
                {
                    nt = new Triangle(newIndex1, newIndex1 + 1, newIndex1 + 2, tr.GroupName);
                }
                else if (newPoint0 > -1 && newPoint1 > -1 && newPoint2 > -1)
                {
                    nt = new Triangle(newPoint0, newPoint1, newPoint2, tr.GroupName);
                }
                else if (newPoint0 > -1 && newPoint1 == -1 && newPoint2 == -1)
                {
                    nt = new Triangle(newPoint0, newIndex1, newIndex1 + 1, tr.GroupName);
                }
                else if (newPoint0 > -1 && newPoint1 > -1 && newPoint2 == -1)
                {
                    nt = new Triangle(newPoint0, newPoint1, newIndex1, tr.GroupName);
                }
                else if (newPoint0 == -1 && newPoint1 > -1 && newPoint2 == -1)
                {
                    nt = new Triangle(newIndex1, newPoint1, newIndex1 + 1, tr.GroupName);
                }
                else if (newPoint0 == -1 && newPoint1 > -1 && newPoint2 > -1)
                {
                    nt = new Triangle(newIndex1, newPoint1, newPoint2, tr.GroupName);
                }
                else if (newPoint0 == -1 && newPoint1 == -1 && newPoint2 > -1)
                {
                    nt = new Triangle(newIndex1, newIndex1 + 1, newPoint2, tr.GroupName);
                }
                else if (newPoint0 > -1 && newPoint1 == -1 && newPoint2 > -1)
                {
                    nt = new Triangle(newPoint0, newIndex1, newPoint2, tr.GroupName);
                }
                if (nt == null)
                {
                    MessageBox.Show("Triangle is NULL");
                }
                // The copy starts unselected and gets its normal from its final vertex indexes
                // before it is stored.
                nt.Selected = false;
                nt.ComputeNormal(ref verts);
                faces.Add(nt);
                newselectedfaces.Add(faces.IndexOf(nt));
            }


            List<int> NewFacesIndexes = new List<int>();
            for (int i = firstNewFace; i < faces.Count; i++)
                NewFacesIndexes.Add(i);

            // Pairing edges by position relies on both outlines being built in the same face and
            // corner order. Side faces are made only when the two outlines have the same number of
            // edges; otherwise no sides are added.
            List<Edge> EdgesA = FindEdges(faces, verts, FacesToExtrude);
            List<Edge> EdgesB = FindEdges(faces, verts, NewFacesIndexes);

            if (EdgesA.Count == EdgesB.Count)
            {
                MakeFacesBetweenEdges(ref EdgesA, ref EdgesB, ref verts, ref faces, GroupName);
            }




        }


        /// <summary>
        /// Joins edge i of EdgesA (a, b) to edge i of EdgesB (a', b') with the triangles (a, b, a')
        /// and (b', a', b), which split the quad along the diagonal from b to a'. A pair is skipped
        /// when any endpoint is not found in verts. Side triangles take the GroupName argument, not
        /// the group stored on the edges.
        /// </summary>
        public void MakeFacesBetweenEdges(ref List<Edge> EdgesA, ref List<Edge> EdgesB, ref List<Vertex> verts, ref List<Triangle> faces, string GroupName)
        {
            Triangle ta, ta2;


            for (int i = 0; i < EdgesA.Count; i++)
            {
                Edge eA = EdgesA[i];
                Edge eB = EdgesB[i];


                int p0 = verts.IndexOf(eA.a);
                int p1 = verts.IndexOf(eA.b);
                int p2 = verts.IndexOf(eB.a);
                int p3 = verts.IndexOf(eB.b);

                if (p0 > -1 && p1 > -1 && p2 > -1 && p3 > -1)
                {
                    ta = new Triangle(p0, p1, p2, GroupName);
                    ta2 = new Triangle(p3, p2, p1, GroupName);

                    faces.Add(ta);
                    faces.Add(ta2);
                }

            }

        }

        /// <summary>
        /// Returns the outline of the given faces, meaning each edge that belongs to only one of
        /// them. For two triangles sharing a side, six edges are collected and both copies of the
        /// shared side are removed, leaving four.
        /// </summary>
        public List<Edge> FindEdges(List<Triangle> tri, List<Vertex> verts, List<int> faces)
        {
            List<Edge> edges = new List<Edge>();

            for (int i = 0; i < faces.Count; i++)
            {
                Triangle t = tri[faces[i]];
                Vertex v0 = verts[t.P0];
                Vertex v1 = verts[t.P1];
                Vertex v2 = verts[t.P2];

                Edge e = new Edge();
                e.a = v0;
                e.b = v1;
                e.GroupName = t.GroupName;
                edges.Add(e);
                e = new Edge();
                e.a = v1;
                e.b = v2;
                e.GroupName = t.GroupName;
                edges.Add(e);
                e = new Edge();
                e.a = v2;
                e.b = v0;
                e.GroupName = t.GroupName;
                edges.Add(e);
            }

            // Any edge found more than once, in either direction, lies inside the selection and
            // every copy of it is dropped. Later faces touching the same edge then find at most
            // one copy, so nothing is removed twice.
            for (int i = 0; i < faces.Count; i++)
            {
                Triangle t = tri[faces[i]];
                Vertex v0 = verts[t.P0];
                Vertex v1 = verts[t.P1];
                Vertex v2 = verts[t.P2];

                List<Edge> ls;
                ls = edges.FindAll(eg => SameEdge(eg, v0, v1));

                if (ls.Count > 1)
                {
                    foreach (Edge e2 in ls)
                        edges.Remove(e2);
                }

                ls = edges.FindAll(eg => SameEdge(eg, v1, v2));
                if (ls.Count > 1)
                {
                    foreach (Edge e2 in ls)
                        edges.Remove(e2);
                }
                ls = edges.FindAll(eg => SameEdge(eg, v2, v0));
                if (ls.Count > 1)
                {
                    foreach (Edge e2 in ls)
                        edges.Remove(e2);
                }

            }
            return edges;

        }

        /// <summary>
        /// Matches edges regardless of direction, so a-b equals b-a.
        /// </summary>
        bool SameEdge(Edge e, Vertex a, Vertex b)
        {
            return (SameVertex(e.a, a) && SameVertex(e.b, b) || SameVertex(e.a, b) && SameVertex(e.b, a));
        }
        /// <summary>
        /// Compares exact float positions only and ignores texture coordinates, so vertices split
        /// by UV seams at the same spot count as the same.
        /// </summary>
        bool SameVertex(Vertex a, Vertex b)
        {

            return (a.X == b.X && a.Y == b.Y && a.Z == b.Z);


        }

    }
}
