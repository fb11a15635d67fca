using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// The value of one field of a manager file, kept as text, with typed views that convert on
    /// every read and write: amounts in cents without separator ("1050" is 10.50), dates as
    /// ddMMyyyy, times as HHmmss, date and time as ddMMHHmmss.
    /// </summary>
    public class TefInformacao
    {
        public string AsString { get; set; } = string.Empty;

        public int AsInteger
        {
            get
            {
                int.TryParse(AsString, NumberStyles.Integer, CultureInfo.InvariantCulture, out var valor);
                return valor;
            }
            set => AsString = value.ToString(CultureInfo.InvariantCulture);
        }

        public decimal AsDecimal
        {
            get
            {
                decimal.TryParse(HelperString.ApenasNumeros(AsString), NumberStyles.Integer, CultureInfo.InvariantCulture, out var centavos);
                return (AsString ?? string.Empty).TrimStart().StartsWith("-") ? -centavos / 100m : centavos / 100m;
            }
            set => AsString = decimal.Truncate(decimal.Round(value * 100m, 0, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A text that is no date reads as DateTime's default.
        /// </summary>
        public DateTime AsDate
        {
            get => Ler("ddMMyyyy");
            set => AsString = value.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time of day on today's date.
        /// </summary>
        public DateTime AsTime
        {
            get
            {
                var hora = Ler("HHmmss");
                return hora == default(DateTime) ? hora : DateTime.Today.Add(hora.TimeOfDay);
            }
            set => AsString = value.ToString("HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The file carries no year, so the current one is taken.
        /// </summary>
        public DateTime AsDateTime
        {
            get
            {
                var data = Ler("ddMMHHmmss");
                return data == default(DateTime) ? data : new DateTime(DateTime.Today.Year, data.Month, data.Day, data.Hour, data.Minute, data.Second);
            }
            set => AsString = value.ToString("ddMMHHmmss", CultureInfo.InvariantCulture);
        }

        private DateTime Ler(string formato)
        {
            var texto = HelperString.ApenasNumeros(AsString);
            return DateTime.TryParseExact(texto, formato, CultureInfo.InvariantCulture, DateTimeStyles.None, out var data)
                ? data
                : default(DateTime);
        }
    }
}
