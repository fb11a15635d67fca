using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Dapper.Framework.SqlBuilder.SqlFilter
{
    /// <summary>
    /// A list that is never changed: Add returns a new list, so a filter can be extended without
    /// touching the one it came from.
    /// </summary>
    public class ImmutableList<T> : IEnumerable<T>
    {
        private readonly T[] _itens;

        private ImmutableList(T[] itens)
        {
            _itens = itens;
        }

        public static ImmutableList<T> Empty { get; } = new ImmutableList<T>(new T[0]);

        public ImmutableList<T> Add(T item) => new ImmutableList<T>(_itens.Concat(new[] { item }).ToArray());

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)_itens).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
