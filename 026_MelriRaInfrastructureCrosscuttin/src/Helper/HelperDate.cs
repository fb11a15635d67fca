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
                case FormatoData.Padrao:
                    return data.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                case FormatoData.DdMmAaaa:
                    return data.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
                case FormatoData.AaaaMmDd:
                    return data.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case FormatoData.AaaaMm:
                    return data.ToString("yyyyMM", CultureInfo.InvariantCulture);
                case FormatoData.ddmmaa:
                case FormatoData.DiaMesAnoSemBarraAbreviado:
                    return data.ToString("ddMMyy", CultureInfo.InvariantCulture);
                case FormatoData.Extenso:
                    return data.ToString("dd 'de' MMMM 'de' yyyy", new CultureInfo("pt-BR"));
                case FormatoData.MMdd:
                    return data.ToString("MMdd", CultureInfo.InvariantCulture);
                case FormatoData.MmAaaa:
                    return data.ToString("MMyyyy", CultureInfo.InvariantCulture);
                case FormatoData.MesDiaAno:
                    return data.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                case FormatoData.Ano:
                    return data.ToString("yyyy", CultureInfo.InvariantCulture);
                case FormatoData.AnoMesDia:
                    return data.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
                case FormatoData.DataHora:
                    return data.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                case FormatoData.DataHoraMinuto:
                    return data.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
                case FormatoData.AaMmDd:
                    return data.ToString("yyMMdd", CultureInfo.InvariantCulture);
                case FormatoData.DiaMesAnoAbreviado:
                    return data.ToString("dd/MM/yy", CultureInfo.InvariantCulture);
                case FormatoData.Iso8601Utc:
                    return data.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentOutOfRangeException(nameof(formato));
            }
        }

        /// <summary>
        /// The date written in the text, read as dd/MM/yyyy (with or without the time) or in ISO
        /// order; DateTime.MinValue when it holds none.
        /// </summary>
        public static DateTime TryToDateTime(string texto)
        {
            if (DateTime.TryParse(texto, new CultureInfo("pt-BR"), DateTimeStyles.None, out var data))
                return data;

            return DateTime.TryParse(texto, CultureInfo.InvariantCulture, DateTimeStyles.None, out data) ? data : DateTime.MinValue;
        }

        /// <summary>
        /// The date, or DateTime.MinValue when there is none.
        /// </summary>
        public static DateTime ToDateTimeOrMinValue(this DateTime? data) => data ?? DateTime.MinValue;
    
        /// <summary>
        /// The minutes from the first date to the second (negative when the second is earlier).
        /// </summary>
        public static double QuantosMinutosEntreDatas(DateTime inicio, DateTime fim) => (fim - inicio).TotalMinutes;

        /// <summary>
        /// The whole days from the first date's day to the second's, the time of day left aside
        /// (negative when the second is earlier).
        /// </summary>
        public static int QuantosDiasEntreDatas(DateTime inicio, DateTime fim) => (fim.Date - inicio.Date).Days;
}
}
