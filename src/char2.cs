namespace VertexShow
{
   /// <summary>
   /// pair used as after closing an item if a clsitem then char2 object (which contains a character) is added
   /// </summary>
    public class char2
    {
        public int index;
        public char c;
        /// <summary>
        /// Holds a character together with an integer position.
        /// </summary>
        public char2(char c, int i)
        {
            index = i;
            this.c = c;
        }
    }
}
