using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperTime
    {
        /// <summary>
        /// The time of day without separators, such as 093005 for 09:30:05; SomenteHora is the
        /// same time with no date; HHmm the hours and minutes alone.
        /// </summary>
        public static string FormatarHora(this DateTime hora, FormatoHora formato = FormatoHora.HHmmss)
        {
            switch (formato)
            {
                case FormatoHora.HHmmss:
                case FormatoHora.SomenteHora:
                    return hora.ToString("HHmmss", CultureInfo.InvariantCulture);
                case FormatoHora.HHmm:
                    return hora.ToString("HHmm", CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentOutOfRangeException(nameof(formato));
            }
        }
    }
}
