using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperDate
    {
        /// <summary>
        /// The last instant of the day of the given date.
        /// </summary>
        public static DateTime ToFinalDia(this DateTime data) => data.Date.AddDays(1).AddTicks(-1);

        /// <summary>
        /// The date in the given layout; without one, as dd/MM/yyyy.
        /// </summary>
        public static string FormatarData(this DateTime data, FormatoData formato = FormatoData.DiaMesAno)
        {
            switch (formato)
            {
                case FormatoData.yyyy_MM_dd:
                    return data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case FormatoData.DiaMesAno:
                    return data.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                case FormatoData.DdMmAaaa:
                    return data.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
                case FormatoData.AaaaMmDd:
                    return data.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case FormatoData.ddmmaa:
                case FormatoData.DiaMesAnoSemBarraAbreviado:
                    return data.ToString("ddMMyy", CultureInfo.InvariantCulture);
                case FormatoData.MMdd:
                    return data.ToString("MMdd", CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentOutOfRangeException(nameof(formato));
            }
        }
    }
}
