/*
 * Holds a camera position and target; both stay settable after construction.
 */
using OpenTK;

namespace VertexShow
{
    public class clsCameraSaving
    {
        public Vector3 Pos { get; set; }
        public Vector3 Target { get; set; }
        public clsCameraSaving(Vector3 pos, Vector3 target)
        {
            Pos = pos;
            Target = target;
        }
    }
}
