/*
 * Provides extension methods that turn field values into the pipe-delimited cells of a record
 * line. Each public method returns the delimiter followed by the cleaned value, so concatenating
 * calls in field order builds a whole line. String, int and decimal inputs all funnel into the
 * private Formatar, which normalizes the text, optionally strips punctuation and truncates it.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web.UI;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions
{
    public static class Formatos
    {
        public static string Delimitador { get { return "|"; } }
        public static string FormatarAlfanumericoLivroCaixaDigitalProdutorRural(this string valor, int tamanho, bool removerFormatacao = true)
        {
            return Delimitador + Formatar(valor, tamanho, removerFormatacao);
        }
        public static string FormatarNumericoLivroCaixaDigitalProdutorRural(this string valor, int tamanho, bool removerFormatacao = true)
        {
            return Delimitador + Formatar(valor, tamanho, removerFormatacao);
        }
        /// <summary>
        /// A pt-BR rendering of an int has no separators, but the formatting removal drops hyphens,
        /// so -5 is written as |5.
        /// </summary>
        public static string FormatarNumericoLivroCaixaDigitalProdutorRural(this int valor, int tamanho)
        {
            var culturaPortugues = new CultureInfo("pt-BR");
            return (valor.ToString(culturaPortugues)).FormatarNumericoLivroCaixaDigitalProdutorRural(tamanho);
        }

        /// <summary>
        /// The default date, DateTime.MinValue, yields an empty field made of just the delimiter.
        /// </summary>
        public static string FormatarDataLivroCaixaDigitalProdutorRural(this DateTime data)
        {
            return (data.Date == DateTime.MinValue.Date ? Delimitador + string.Empty : Delimitador + data.FormatarData(FormatoData.DdMmAaaa));
        }

        /// <summary>
        /// Blank or null input becomes an empty field. Truncation applies only when tamanho is
        /// positive, and the cut text is trimmed, so it can come out shorter than tamanho.
        /// </summary>
        private static string Formatar(string valor, int tamanho, bool removerFormatacao = true)
        {
            var texto = "";
            if (!string.IsNullOrWhiteSpace(valor))
            {
                texto = valor.LimparEspacos();
            }
            texto = texto.RemoverQuebraDeLinha();

            texto = removerFormatacao ? RemoverFormatacaoLivroCaixaDigitalProdutorRural(texto) : texto;

            if (texto.Length > tamanho && tamanho > 0)
            {
                texto = texto.Substring(0, tamanho).Trim();

            }

            return texto;
        }

        /// <summary>
        /// Deletes . / ( ) º ª and -, and turns any pipe into a space so that a value cannot add a
        /// field. For example, 12.345-6 becomes 123456.
        /// </summary>
        private static string RemoverFormatacaoLivroCaixaDigitalProdutorRural(this string texto, bool limparEspacos = true)
        {
            var retorno = Regex.Replace(texto, "[./()ºª-]", string.Empty)
                .Replace(Delimitador, " ");
            if (!limparEspacos) return retorno;
            return retorno.Trim().TrimStart().TrimEnd();
        }

        /// <summary>
        /// pt-BR writes a comma as the decimal separator, and the formatting removal keeps it, so
        /// 1234.5m becomes |1234,5.
        /// </summary>
        public static string FormatarAlfanumericoLivroCaixaDigitalProdutorRural(this decimal valor, int tamanho)
        {
            var culturaPortugues = new CultureInfo("pt-BR");
            return Delimitador + Formatar(valor.ToString(culturaPortugues), tamanho);
        }
        /// <summary>
        /// tamanho is passed both to FormatarCampoValor and as the truncation limit of the string
        /// formatter.
        /// </summary>
        public static string FormatarNumericoLivroCaixaDigitalProdutorRural(this decimal valor, int tamanho, int casasDecimais, bool removerFormatacao = true)
        {

            return (valor.FormatarCampoValor(casasDecimais, tamanho, removerFormatacao)).FormatarNumericoLivroCaixaDigitalProdutorRural(tamanho, removerFormatacao);
        }
    }
}
