/*
 * Abstract base that keeps a TriangulationContext for subclasses, which must implement Clear.
 */
namespace VertexShow
{
    public abstract class TriangulationDebugContext
    {
        protected TriangulationContext _tcx;

        public TriangulationDebugContext(TriangulationContext tcx)
        {
            _tcx = tcx;
        }

        public abstract void Clear();
    }
}
