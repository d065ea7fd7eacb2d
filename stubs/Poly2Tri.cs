// Stand-in for the types of the triangulation library that TriangulationPointList,
// TriangulationDebugContext and AdvancingFrontNode name. No registry serves that library; these
// hold only the members the project's files use.
using System.Collections.Generic;

namespace VertexShow
{
    public class TriangulationPoint
    {
        public double X;
        public double Y;

        public TriangulationPoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class Point2DList : List<TriangulationPoint>
    {
    }

    public class TriangulationContext
    {
    }

    public class DelaunayTriangle
    {
    }
}
