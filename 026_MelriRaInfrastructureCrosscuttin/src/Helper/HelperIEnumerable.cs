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
    }
}
