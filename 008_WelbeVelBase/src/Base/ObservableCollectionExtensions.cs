/*
 * Adds bulk insertion and predicate search to ObservableCollection<T>, both as simple linear
 * passes over the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WelbeVel.Base
{
    public static class ObservableCollectionExtensions
    {
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            // Items are added one at a time, so observers get one change notification per item
            // rather than a single batch; a null items sequence throws.
            foreach (T item in items)
                collection.Add(item);
        }

        /// <summary>
        /// 第一个满足条件的项的下标，没有时为-1。
        /// </summary>
        public static int IndexOf<T>(this ObservableCollection<T> collection, Func<T, bool> predicate)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                if (predicate(collection[i]))
                    return i;
            }
            return -1;
        }
    }
}
