/*
 * Wraps one field value as text and converts it to and from the typed forms the message lines use.
 * Every typed setter writes into the single private Informacao string, and every getter parses
 * that same string, so the last setter used decides what all getters see. Setters turn a default
 * or zero value into an empty string, which PortalDrogariaArquivo treats as removing the field.
 * The date getters return the default DateTime when parsing fails.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class PortalDrogariaInformacao
    {
        private string Informacao { get; set; }

        public string Nome { get; set; }

        public string AsString
        {
            get => Informacao;
            set => Informacao = value;
        }

        public DateTime AsDate
        {
            get
            {
                try
                {
                    // Reads the day from characters 0–1, the month from 2–3 and the year from 4–7.
                    // Text that is too short or invalid yields new DateTime().
                    return new DateTime(Convert.ToInt32(Informacao.Substring(4, 4)), Convert.ToInt32(Informacao.Substring(2, 2)), Convert.ToInt32(Informacao.Substring(0, 2)));
                }
                catch (Exception)
                {
                    return new DateTime();
                }
            }
            set => Informacao = value == new DateTime() ? string.Empty : HelperDate.FormatarData(value, FormatoData.DdMmAaaa);
        }

        public DateTime AsTime
        {
            get
            {
                try
                {
                    var data = DateTime.Now;
                    // Only hour, minute and second come from the text, in two-character pairs from
                    // offset 0. The date is today's, taken from DateTime.Now at each read.
                    return new DateTime(data.Year, data.Month, data.Day, HelperString.ToInt(Informacao.Substring(0, 2)), HelperString.ToInt(Informacao.Substring(2, 2)), HelperString.ToInt(Informacao.Substring(4, 2)));
                }
                catch (Exception)
                {
                    return new DateTime();
                }
            }
            set => Informacao = value == new DateTime() ? string.Empty : HelperTime.FormatarHora(value);
        }

        public DateTime AsDateTime
        {
            get
            {
                var numeros = HelperString.ApenasNumeros(HelperString.LimparEspacos(Informacao));
                try
                {
                    var data = DateTime.Now;
                    // From the result of the helper calls, reads day, month, hour, minute and
                    // second from two-digit pairs at offsets 0, 2, 4, 6 and 8. The year is the
                    // current one and is not read from the text.
                    return new DateTime(data.Year, Convert.ToInt32(numeros.Substring(2, 2)), Convert.ToInt32(numeros.Substring(0, 2)), Convert.ToInt32(numeros.Substring(4, 2)), Convert.ToInt32(numeros.Substring(6, 2)), Convert.ToInt32(numeros.Substring(8, 2)));
                }
                catch (Exception)
                {
                    return new DateTime();
                }
            }
            set
            {
                if (value == new DateTime())
                {
                    Informacao = string.Empty;
                    return;
                }
                // Writes the FormatoData.AaaaMmDd date immediately followed by the
                // HelperTime.FormatarHora output, with no separator.
                Informacao = HelperDate.FormatarData(value, FormatoData.AaaaMmDd) + HelperTime.FormatarHora(value);
            }
        }

        public int AsInteger
        {
            get
            {
                // TryParse leaves 0 for null or non-numeric text, so a missing value reads as 0.
                int.TryParse(Informacao, out int valor);
                return valor;
            }
            set => Informacao = value == 0 ? string.Empty : value.ToString(CultureInfo.InvariantCulture);
        }

        public long AsLong
        {
            get
            {
                long.TryParse(Informacao, out long valor);
                return valor;
            }
            set => Informacao = value == 0 ? string.Empty : value.ToString(CultureInfo.InvariantCulture);
        }

        public decimal AsDecimal
        {
            get
            {
                // Commas and dots are stripped and the digits are read as hundredths, so "1235"
                // and "12,35" both give 12.35.
                decimal.TryParse(Informacao.Replace(",", "").Replace(".", ""), out decimal valor);
                return valor / 100.00M;
            }
            set
            {
                if (value == decimal.Zero)
                {
                    Informacao = string.Empty;
                    return;
                }
                // For example, 1.5 becomes 150 and is written as "150". The value 0.07 becomes
                // "7", which is padded to "007" so that at least three digits remain.
                var retorno = Math.Truncate(Math.Round(value * 100, 0, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture);
                if (retorno.Length < 3)
                {
                    retorno = retorno.PadLeft(3, '0');
                }
                Informacao = retorno;
            }
        }

        public DateTime AsDateTimePortalDrogaria
        {
            get
            {
                var numeros = HelperString.ApenasNumeros(HelperString.LimparEspacos(Informacao));
                try
                {
                    // Six two-digit pairs from offsets 0, 2, 4, 6, 8 and 10 are passed, in order,
                    // as year, month, day, hour, minute and second. Any conversion or range
                    // failure yields new DateTime().
                    return new DateTime(Convert.ToInt32(HelperString.CopiarTexto(numeros, 0, 2, true)), Convert.ToInt32(HelperString.CopiarTexto(numeros, 2, 2, true)), Convert.ToInt32(HelperString.CopiarTexto(numeros, 4, 2, true)), Convert.ToInt32(HelperString.CopiarTexto(numeros, 6, 2, true)), Convert.ToInt32(HelperString.CopiarTexto(numeros, 8, 2, true)), Convert.ToInt32(HelperString.CopiarTexto(numeros, 10, 2, true)));
                }
                catch (Exception)
                {
                    return new DateTime();
                }
            }
        }
    }
}
