using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Validation
{
    /// <summary>
    /// Makes sure a value that may come as null is held as an empty one, as the published menu's
    /// DTOs store their texts and lists.
    /// </summary>
    public static class Check
    {
        /// <summary>
        /// The text; an empty text for null.
        /// </summary>
        public static string NotEmpty(string valor) => valor ?? string.Empty;

        /// <summary>
        /// The items; an empty sequence for null.
        /// </summary>
        public static IEnumerable<T> NotEmpty<T>(IEnumerable<T> valores) => valores ?? Enumerable.Empty<T>();
    }
}
