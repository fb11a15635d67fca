/*
 * Decimal rounding helpers, also usable on nullable values.
 */
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    public static class Valor
    {
        public static decimal Arredondar(this decimal valor, int casasDecimais)
        {
            // decimal.Round uses banker's rounding, so 2.345m gives 2.34. The F-format and parse
            // round trip also fixes the scale: 1.5m becomes 1.50.
            return decimal.Parse(decimal.Round(valor, casasDecimais).ToString("F" + casasDecimais, CultureInfo.CurrentCulture));
        }

        public static decimal? Arredondar(this decimal? valor, int casasDecimais)
        {
            if (!valor.HasValue)
                return null;

            return Arredondar(valor.Value, casasDecimais);
        }
    }
}
