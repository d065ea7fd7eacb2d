/*
 * Tallies how often each value occurs in a list of intersection counts and decides inside or
 * outside from the parity of the most frequent value. An odd leader means inside. The tallies are
 * returned sorted by value, highest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VertexShow
{
    public static  class clsCheckFoundIntersections
    {
      public struct dta
        {
            public int count;
            public int value;
        }
        public static void  _CalcFoundIntersections(ref List<int> ilst, out List<dta>dtalist,out bool inside)
        {
            List<int> numbersUnique = new List<int>();
            // Distinct values are kept in first-seen order, so among equal counts the earlier
            // value wins, because the comparison below is strict.
            foreach (int i in ilst)
            {
                if (numbersUnique.Contains(i) == false)
                {
                    numbersUnique.Add(i);
                }
            }
            int maxCount = 0;
            // For an empty list, no value leads and mostFrequent stays 0, so inside becomes false
            // and dtalist is empty.
            int mostFrequent = 0;
            bool zeroLeads = false;
            dtalist = new List<dta>();
            foreach (int i in numbersUnique)
            {
                dta dtaitem = default(dta);
               
                dtaitem.count = ilst.Count(n => n == i);
                dtaitem.value = i;
                dtalist.Add(dtaitem);
                // zeroLeads stays true once 0 has led, even if a later value overtakes it.
                if (dtaitem.count > maxCount) { maxCount = dtaitem.count; mostFrequent = i; if (i == 0) zeroLeads = true; }
            }
            dtalist.Sort(SortDta);

            if (zeroLeads)
            {
                inside = false;
            }
            else
            {
                // Example: {1, 1, 3, 2} gives counts 1:2, 3:1, 2:1, so 1 leads and inside is true.
                if (mostFrequent % 2 == 0)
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
            return b.value.CompareTo(a.value);
        }
        
    }
}
