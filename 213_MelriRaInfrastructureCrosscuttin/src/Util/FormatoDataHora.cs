/*
 * Extension methods turn date and time text into DateTime or TimeSpan values. On empty or
 * unparseable input they return the current local time instead of throwing. Another method writes
 * a DateTime as year-month-day, time and offset text, then encodes each character as hex.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    public static class FormatoDataHora
    {
        public static DateTime FormatarDataHora(this string dataHora, char separadorData = '-', char separadorEntreDataHora = 'T', char separadorHora = ':')
        {
            try
            {
                if (string.IsNullOrEmpty(dataHora))
                    return DateTime.Now;

                if (char.IsWhiteSpace(separadorData))
                    separadorData = '-';

                if (char.IsWhiteSpace(separadorEntreDataHora))
                    separadorEntreDataHora = 'T';

                // Text without the date-time separator yields a single element, so
                // dataHoraSplit[1] throws and the catch returns the current time.
                var dataHoraSplit = dataHora.Split(new char[] { separadorEntreDataHora });

                var dataSplit = dataHoraSplit[0].Split(new char[] { separadorData });

                // Reorders yyyy-MM-dd into dd/MM/yyyy before the time and parses with the current
                // culture, so the result depends on that culture's day and month order.
                return DateTime.Parse(dataSplit[2] + "/" + dataSplit[1] + "/" + dataSplit[0] + " " + dataHoraSplit[1]);
            }
            catch (Exception)
            {
                // Every failure becomes DateTime.Now, so callers cannot tell bad input from a real
                // value.
                return DateTime.Now;
            }
        }

        public static DateTime FormatarData(this string data, char separador = '-')
        {
            try
            {
                if (string.IsNullOrEmpty(data))
                    return DateTime.Now;

                var dataSplit = data.Split(new char[] { separador });

                // Same day/month/year reordering as FormatarDataHora, without a time part.
                return DateTime.Parse(dataSplit[2] + "/" + dataSplit[1] + "/" + dataSplit[0]);
            }
            catch (Exception)
            {
                return DateTime.Now;
            }

        }

        public static TimeSpan FormatarHora(this string hora)
        {
            try
            {
                // Empty input gives the current time of day; otherwise TimeSpan.Parse reads text
                // such as "13:45:00".
                return string.IsNullOrEmpty(hora) ? DateTime.Now.TimeOfDay : TimeSpan.Parse(hora);

            }
            catch (Exception)
            {
                return DateTime.Now.TimeOfDay;
            }

        }


        public static string FormatarDataHoraUtcToHex(this DateTime dataHora)
        {
                     // "2008-09-15T15:53:00 05:00"
            string dtString = string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dataHora, dataHora, dataHora);

            string hex = string.Empty;

                for (int i = 0; i < dtString.Length; i++)
                {
                    // All these characters are ASCII, so each code point is one byte value.
                    int unicode = char.ConvertToUtf32(dtString, i);
            
                    // Lowercase hex without padding, so '2' becomes "32" and '-' becomes "2d".
                    string charToHex = unicode.ToString("x");
                    hex += charToHex;
                }
            return hex;
}
    }
}
