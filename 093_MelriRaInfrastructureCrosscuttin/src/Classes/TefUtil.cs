/*
 * Builds a field name from an identifier and a sequence, each padded to a fixed width by
 * HelperInteger.ToStringLeftZero and joined by a hyphen.
 */
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public static class TefUtil
    {
        public static string NomeCampo(int identificacao, int sequencia)
        {
            // The identifier's width is its digit count but at least 3, so 11 gets width 3 and
            // 1234 gets width 4; the sequence always gets width 3.
            var idLenght = System.Math.Max(identificacao.ToString(CultureInfo.InvariantCulture).Length, 3);
            return HelperInteger.ToStringLeftZero(identificacao, idLenght) + "-" + HelperInteger.ToStringLeftZero(sequencia, 3);
        }
    }
}
