// Stand-in for the SnS signal library, which can't be had: the members that XO calls, written from its callers.
using System.Collections;
using System.Text;


namespace SnS
{
    public static class ArrayTools
    {
        public static string ToString(IEnumerable items)
        {
            return ToString(items, int.MaxValue);
        }

        /// <summary>Lists the first max items as "{a, b, ...}".</summary>
        public static string ToString(IEnumerable items, int max)
        {
            if (items == null) { return "null"; }
            StringBuilder text = new StringBuilder("{");
            int i = 0;
            foreach (object item in items)
            {
                if (i > 0) { text.Append(", "); }
                if (i == max) { text.Append("..."); break; }
                text.Append(item == null ? "null" : item.ToString());
                i++;
            }
            return text.Append("}").ToString();
        }
    }
}
