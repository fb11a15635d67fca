using System;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperDate
    {
        /// <summary>
        /// The last instant of the day of the given date.
        /// </summary>
        public static DateTime ToFinalDia(this DateTime data) => data.Date.AddDays(1).AddTicks(-1);

        public static string FormatarData(this DateTime data, FormatoData formato)
        {
            switch (formato)
            {
                case FormatoData.yyyy_MM_dd:
                    return data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentOutOfRangeException(nameof(formato));
            }
        }
    }
}
