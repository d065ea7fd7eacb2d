/*
 * Lists the six sides from which a view can look at the model.
 */
namespace VertexShow
{
    public enum enLookFrom
    {
        Front,
        Right,
        Top,
        Bottom,
        Back,
        Left
    }
}
