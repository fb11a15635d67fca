// Stand-in for Unity 4's Microsoft.Practices.ObjectBuilder2 namespace: the ForEach extension that
// the suite calls on sequences.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            foreach (var item in sequence)
            {
                action(item);
            }
        }
    }
}
