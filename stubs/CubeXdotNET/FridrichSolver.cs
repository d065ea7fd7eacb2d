// Stand-in for the part of the CubeXdotNET cube-solver library that Cross.cs and F2L.cs use and
// that no registry serves: the cube they work on.
namespace CubeXdotNET
{
    /// <summary>
    /// A cube as 54 letters g o b r y w (green 0-8, orange 9-17, blue 18-26, red 27-35, yellow
    /// 36-44, white 45-53), the moves found for it and the error of the last step.
    /// </summary>
    public class FridrichSolver
    {
        public char[] Cube;
        public string Solution = "";
        public int ErrorCode;

        public FridrichSolver(string cube)
        {
            Cube = cube.ToCharArray();
        }
    }
}
