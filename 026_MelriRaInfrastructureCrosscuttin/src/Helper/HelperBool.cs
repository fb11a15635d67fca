using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperBool
    {
        /// <summary>
        /// Whether the value is one of the given ones.
        /// </summary>
        public static bool In<T>(this T valor, params T[] valores)
        {
            return valores != null && valores.Contains(valor);
        }
    }
}
