/*
 * Copies any sequence into a new SmartCollection through one AddRange call, so a null sequence
 * throws.
 */
using System.Collections.Generic;

namespace Dorveza.Core.Helpers
{
    public static class SmartCollectionUtil
    {
        public static SmartCollection<TData> ToSmartCollection<TData>(this IEnumerable<TData> data)
        {
            var result = new SmartCollection<TData>();
            result.AddRange(data);

            return result;
        }
    }

}
