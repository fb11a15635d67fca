// Stand-in for the sequence helpers of DevExpress.Mvvm.Native (DevExpress MVVM 15.2) that the suite calls:
// ForEach over any sequence (with or without the item's index) and MaxBy.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in source)
                action(item, index++);
        }

        /// <summary>The first item with the greatest key; default(T) for an empty sequence.</summary>
        public static T MaxBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            var result = default(T);
            var resultKey = default(TKey);
            var first = true;
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (first || comparer.Compare(key, resultKey) > 0)
                {
                    result = item;
                    resultKey = key;
                    first = false;
                }
            }
            return result;
        }
    }
}
