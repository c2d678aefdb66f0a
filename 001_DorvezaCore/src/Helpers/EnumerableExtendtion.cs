using System.Collections.Generic;
using System.Linq;

namespace Dorveza.Core.Helpers
{
    public static class EnumerableExtendtion
    {
        /// <summary>
        /// True when both hold the same items the same number of times, in any order, compared
        /// with the items' own Equals. Two nulls are equal; a null and a list are not.
        /// </summary>
        public static bool ScrambledEquals<T>(IEnumerable<T> list1, IEnumerable<T> list2)
        {
            if (list1 == null || list2 == null)
            {
                return list1 == null && list2 == null;
            }
            var counts = new Dictionary<T, int>();
            var nulls = 0;
            foreach (var item in list1)
            {
                if (item == null)
                {
                    nulls++;
                    continue;
                }
                counts.TryGetValue(item, out var count);
                counts[item] = count + 1;
            }
            foreach (var item in list2)
            {
                if (item == null)
                {
                    nulls--;
                    continue;
                }
                if (!counts.TryGetValue(item, out var count) || count == 0)
                {
                    return false;
                }
                counts[item] = count - 1;
            }
            return nulls == 0 && counts.Values.All(c => c == 0);
        }
    }
}
