using System;
using System.Collections.Generic;
using System.Linq;

namespace VertexShow
{
    public static  class clsCheckFoundIntersections
    {
      public struct dta
        {
            public int x;
            public int i;
        }
        /// <summary>
        /// dtalist gets one entry per distinct value with its count, ordered by value descending.
        /// inside is true only when the most frequent value is odd and 0 never led the count; on a
        /// tie the first value seen wins. For example, {1,1,3} gives inside true.
        /// </summary>
        public static void  _CalcFoundIntersections(ref List<int> ilst, out List<dta>dtalist,out bool inside)
        {
            List<int> numbersUnique = new List<int>();
            foreach (int i in ilst)
            {
                if (numbersUnique.Contains(i) == false)
                {
                    numbersUnique.Add(i);
                }
            }
            int k = 0;
            int inext = 0;
            bool a0 = false;
            dtalist = new List<dta>();
            foreach (int i in numbersUnique)
            {
                dta dtaitem = default(dta);
               
                dtaitem.x = ilst.Count(n => n == i);
                dtaitem.i = i;
                dtalist.Add(dtaitem);
                if (dtaitem.x > k) { k = dtaitem.x; inext = i; if (i == 0) a0 = true; }
            }
            dtalist.Sort(SortDta);

            if (a0)
            {
                inside = false;
            }
            else
            {
                if (inext % 2 == 0)
                {
                    inside = false;
                }
                else
                {
                    inside = true;
                }
            }
        }
        static private int SortDta(dta a ,dta b)
        {
            // b before a gives descending order.
            return b.i.CompareTo(a.i);
        }
        
    }
}
