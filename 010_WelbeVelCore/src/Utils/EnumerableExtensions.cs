/*
 * Compares sequences as multisets by counting the first sequence's elements and consuming those
 * counts with the second.
 */
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.Core.Utils
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// 两个序列所含元素（连同重复次数）相同，不计顺序。
        /// </summary>
        public static bool ScrambledEquals<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            var counts = new Dictionary<T, int>();
            foreach (T item in first)
                counts[item] = counts.TryGetValue(item, out int n) ? n + 1 : 1;
            foreach (T item in second)
            {
                // Example: [1,1,2] against [1,2,2] fails at the second 2, whose count is already
                // 0.
                if (!counts.TryGetValue(item, out int n) || n == 0)
                    return false;
                counts[item] = n - 1;
            }
            return counts.Values.All(n => n == 0);
        }
    }
}
