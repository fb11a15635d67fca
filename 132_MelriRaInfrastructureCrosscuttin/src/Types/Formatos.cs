/*
 * Provides the field formatters used by record Layout methods. Each formatter returns a field
 * prefixed with the "|" delimiter, optionally without it. Dates, times and numbers are first
 * turned into text by Helper classes, then mostly passed through Formatar, which cleans and
 * truncates the text.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    public static class Formatos
    {
        public static string Delimitador
        {
            get { return "|"; }
        }

        /// <summary>
        /// A date equal to DateTime.MinValue is written as an empty field, just "|".
        /// </summary>
        public static string FormatarDataSpedFiscal(this DateTime data)
        {
            return (data.Date != DateTime.MinValue) ? Delimitador + HelperDate.FormatarData(data, FormatoData.DdMmAaaa) : Delimitador + string.Empty;
        }

        public static string FormatarDataSpedFiscal(this DateTime data, FormatoData formato)
        {
            return (data.Date != DateTime.MinValue) ? Delimitador + HelperDate.FormatarData(data, formato) : Delimitador + string.Empty;
        }

        public static string FormatarDataSpedFiscal(this DateTime? data)
        {
            // Both null and MinValue give an empty field.
            return (data != DateTime.MinValue.Date) && data.HasValue ? Delimitador + HelperDate.FormatarData(HelperDate.ToDateTimeOrMinValue(data), FormatoData.DdMmAaaa) : Delimitador + string.Empty;
        }

        public static string FormatarHoraSpedFiscal(this DateTime data)
        {
            // Compares the full value, not just the date part, so only exactly MinValue gives an
            // empty field.
            return !(data == DateTime.MinValue) ? Delimitador + HelperTime.FormatarHora(data, FormatoHora.HHmmss) : Delimitador + string.Empty;
        }

        public static string FormatarNumericoSpedFiscal(this string valor, int tamanho, bool removerFormatacao = true, bool inserirDelimitador = true)
        {
            // With inserirDelimitador false, the cleaned text is returned without the leading
            // pipe.
            return (!inserirDelimitador) ? Formatar(valor, tamanho, removerFormatacao) : Delimitador + Formatar(valor, tamanho, removerFormatacao);
        }

        public static string FormatarNumericoSpedFiscal(this decimal valor, int tamanho = 0, int casasDecimais = 2, bool removerFormatacao = true)
        {
            // The delimiter is always added. With removerFormatacao true, any '.', '-', '/', '(',
            // ')', 'º' or 'ª' in HelperDecimal's output is stripped.
            return (FormatarNumericoSpedFiscal(HelperDecimal.FormatarCampoValor(valor, casasDecimais, tamanho, false), tamanho, removerFormatacao, true));
        }

        public static string FormatarNumericoSpedFiscal(this decimal? valor, int tamanho = 0, int casasDecimais = 2, bool removerFormatacao = true, bool inserirDelimitador = true)
        {
            // A null value becomes an empty field.
            return (FormatarNumericoSpedFiscal(!valor.HasValue ? string.Empty : HelperDecimal.FormatarCampoValor(Convert.ToDecimal(valor), casasDecimais, tamanho, false), tamanho, removerFormatacao, inserirDelimitador));
        }

        public static string FormatarNumericoSpedFiscal(this int valor, int tamanho)
        {
            var provider = new CultureInfo("pt-BR");
            return (FormatarNumericoSpedFiscal(valor.ToString(provider), tamanho));
        }

        public static string FormatarNumericoSpedFiscal(this long valor, int tamanho)
        {
            // Uses the current culture, unlike the int overload, which uses pt-BR.
            return (FormatarNumericoSpedFiscal(valor.ToString(), tamanho));
        }

        public static string FormatarNumericoSpedFiscal(this int? valor, int tamanho)
        {
            return (FormatarNumericoSpedFiscal((!valor.HasValue ? string.Empty : valor.ToString()), tamanho));
        }

        public static string FormatarNumericoSpedFiscal(this int? valor, int tamanho, bool inserirDelimitador)
        {
            return (FormatarNumericoSpedFiscal(!valor.HasValue ? string.Empty : valor.ToString(), tamanho, true, inserirDelimitador));
        }

        /// <summary>
        /// A tamanho of 0 or less disables truncation.
        /// </summary>
        public static string FormatarAlfanumericoSpedFiscal(this string valor, int tamanho = 0, bool removerFormatacao = true, bool inserirDelimitador = true)
        {
            return (!inserirDelimitador) ? Formatar(valor, tamanho, removerFormatacao) : Delimitador + Formatar(valor, tamanho, removerFormatacao);
        }

        public static string FormatarAlfanumericoSpedFiscal(this int valor, int tamanho = 0)
        {
            var provider = new CultureInfo("pt-BR");
            return Delimitador + Formatar(valor.ToString(provider), tamanho, true);
        }

        public static string FormatarAlfanumericoSpedFiscal(this long valor, int tamanho)
        {
            var provider = new CultureInfo("pt-BR");
            return Delimitador + Formatar(valor.ToString(provider), tamanho, true);
        }

        public static string FormatarAlfanumericoSpedFiscal(this int valor, int tamanho, Direcao direcao, char caracterAcrescentar)
        {
            var provider = new CultureInfo("pt-BR");
            // Uses HelperString.Formatar with direction and fill character instead of Formatar, so
            // no formatting characters are removed.
            return Delimitador + HelperString.Formatar(valor.ToString(provider), tamanho, false, false, false, direcao, caracterAcrescentar);
        }

        public static string FormatarAlfanumericoSpedFiscal(this int? valor, int tamanho, Direcao direcao, char caracterAcrescentar)
        {
            string text = (!valor.HasValue ? string.Empty : valor.ToString());
            return Delimitador + HelperString.Formatar(text, tamanho, false, false, false, direcao, caracterAcrescentar);
        }

        public static string FormatarAlfanumericoSpedFiscal(this int? valor, int tamanho)
        {
            string text = (!valor.HasValue ? string.Empty : valor.ToString());
            return (Delimitador + Formatar(text, tamanho, true));
        }

        public static string FormatarAlfanumericoSpedFiscal(this decimal valor, int tamanho)
        {
            var provider = new CultureInfo("pt-BR");
            // pt-BR uses a comma decimal separator, which removal keeps; 12.5m yields "|12,5".
            return (Delimitador + Formatar(valor.ToString(provider), tamanho, true));
        }

        /// <summary>
        /// Null or whitespace input becomes "". Line breaks are then removed, formatting characters
        /// are optionally stripped, and the text is cut to tamanho. Example: "AB-C.D" with tamanho
        /// 3 becomes "ABCD", then "ABC".
        /// </summary>
        private static string Formatar(string valor, int tamanho, bool removerFormatacao = true)
        {
            string text = "";
            if (!string.IsNullOrWhiteSpace(valor))
            {
                text = HelperString.LimparEspacos(valor);
            }

            text = HelperString.RemoverQuebraDeLinha(text);
            text = (removerFormatacao) ? text.RemoverFormatacaoSped() : text;
            if (text.Length > tamanho && tamanho > 0)
            {
                // Trimming after the cut can leave the result shorter than tamanho.
                text = text.Substring(0, tamanho).Trim();
            }

            return text;
        }

        private static string RemoverFormatacaoSped(this string texto, bool limparEspacos = true)
        {
            // A literal pipe would split the field, so it becomes a space. The other listed
            // punctuation is removed.
            string newValue = Regex.Replace(texto, "[./()ºª-]", string.Empty).Replace("|", " ");
            if (!limparEspacos)
            {
                return newValue;
            }

            return newValue.Trim().TrimStart().TrimEnd();
        }
    }
}
