using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperIEnumerable
    {
        /// <summary>
        /// A list of the items, or an empty list for null, so callers can enumerate without a test.
        /// </summary>
        public static List<T> ToListEmptyWhenNull<T>(this IEnumerable<T> itens) => itens?.ToList() ?? new List<T>();

        /// <summary>
        /// The items in their order, keeping only the first of those with the same key.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> itens, Func<T, TKey> chave)
        {
            var vistas = new HashSet<TKey>();
            return itens.Where(item => vistas.Add(chave(item)));
        }

        /// <summary>
        /// Adds the items in their order to any collection, such as an ObservableCollection, which
        /// has no AddRange of its own.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> colecao, IEnumerable<T> itens)
        {
            foreach (var item in itens)
                colecao.Add(item);
        }
    
        /// <summary>
        /// True when the sequence is null or has no items (a text is a sequence of characters).
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> itens) => itens == null || !itens.Any();
}
}
