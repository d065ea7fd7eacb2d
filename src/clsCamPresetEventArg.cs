/*
 * Event arguments carrying a camera preset as position, target and up vectors.
 */
using OpenTK;
using System;


namespace VertexShow
{
   /// <summary>
   /// eventclass that contains single Vectors
   /// </summary>
    public class clsCamPresetEventArg : EventArgs
    {
        private Vector3 pos;
        private Vector3 target;
        private Vector3 up;
        /// <summary>
        /// All three values are fixed at construction and exposed only through getters.
        /// </summary>
        public clsCamPresetEventArg(Vector3 pos, Vector3 target, Vector3 up)
        {
            this.pos = pos;
            this.target = target;
            this.up = up;
        }
        public Vector3 Pos
        {
            get
            {
                return this.pos;
            }
        }
        public Vector3 Target
        {
            get
            {
                return this.target;
            }
        }
        public Vector3 Up
        {
            get
            {
                return this.up;
            }
        }
    }
}
