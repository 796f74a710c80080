// Stand-in for Crosstales Common's extension methods (Crosstales.ExtensionMethods): the ones the
// scripts call.
using System.Collections.Generic;

namespace Crosstales.ExtensionMethods
{
    public static class CTExtensionMethods
    {
        // Shuffles the list in place; a seed other than 0 gives a repeatable order.
        public static void CTShuffle<T>(this IList<T> list, int seed = 0)
        {
            if (list == null) return;
            System.Random rnd = seed == 0 ? new System.Random() : new System.Random(seed);
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = rnd.Next(i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }
    }
}
