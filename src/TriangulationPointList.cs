/*
 * Declares no members of its own and inherits everything from Point2DList.
 */
namespace VertexShow
{
    public class TriangulationPointList : Point2DList
    {
    }
}
