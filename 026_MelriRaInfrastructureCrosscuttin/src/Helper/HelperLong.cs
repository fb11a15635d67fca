using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperLong
    {
        /// <summary>
        /// The number padded with zeros on the left to tamanho digits: 42 with 6 gives "000042".
        /// </summary>
        public static string ToStringLeftZero(this long valor, int tamanho)
        {
            return valor.ToString("D" + tamanho, CultureInfo.InvariantCulture);
        }
    }
}
