using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperInteger
    {
        /// <summary>
        /// The number padded with zeros on the left to tamanho digits: 5 with 3 gives "005".
        /// </summary>
        public static string ToStringLeftZero(this int valor, int tamanho)
        {
            return valor.ToString("D" + tamanho, CultureInfo.InvariantCulture);
        }
    }
}
