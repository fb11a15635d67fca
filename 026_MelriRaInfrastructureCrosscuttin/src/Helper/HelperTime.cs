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
        /// same time with no date; HorasMinutos and ComSegundos are read by people, as 09:30 and 09:30:05.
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
                case FormatoHora.HorasMinutos:
                    return hora.ToString("HH:mm", CultureInfo.InvariantCulture);
                case FormatoHora.ComSegundos:
                    return hora.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentOutOfRangeException(nameof(formato));
            }
        }
    }
}
