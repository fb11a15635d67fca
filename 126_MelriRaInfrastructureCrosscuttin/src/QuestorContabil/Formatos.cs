/*
 * Formats values for the semicolon-delimited Questor lines. Each public formatter appends the
 * delimiter after its field. Text is cleaned and cut to a maximum width, and decimals go through
 * HelperDecimal with no fixed width.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Text.RegularExpressions;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil
{
    public static class Formatos
    {
        public static string Delimitador { get { return ";"; } }

        public static string FormatarData(this DateTime data)
        {
            return string.Format("{0:dd/MM/yyyy}", data) + Formatos.Delimitador;
        }

        public static string FormatarAlfanumerico(this string valor, Int32 tamanho)
        {
            return Formatar(HelperString.ToStringEmptyWhenNull(valor), tamanho) + Formatos.Delimitador;
        }

        /// <summary>
        /// Null or whitespace-only input stays empty; otherwise the value passes through
        /// LimparEspacos. Then RemoverQuebraDeLinha runs, ( ) º ª are stripped, and semicolons
        /// become spaces so a value cannot carry the delimiter into the line. The cut happens only
        /// when tamanho is positive, and the trim after it can shorten further: "ABCDE FG" with
        /// width 6 becomes "ABCDE".
        /// </summary>
        private static string Formatar(string valor, Int32 tamanho)
        {
            var valorFormatado = "";
            if (!string.IsNullOrWhiteSpace(valor))
                valorFormatado = HelperString.LimparEspacos(valor);

            valorFormatado = RemoverFormatacao(valorFormatado.RemoverQuebraDeLinha());

            if (valorFormatado.Length > tamanho && tamanho > 0)
                valorFormatado = valorFormatado.Substring(0, tamanho).Trim();

            return valorFormatado;
        }

        private static string RemoverFormatacao(this string texto)
        {
            return Regex.Replace(texto, @"[()ºª]", string.Empty).Replace(Formatos.Delimitador, " ").Trim().TrimStart(null).TrimEnd(null);
        }


        public static string FormatarNumerico(this decimal valor, Int32 casasDecimais = 2)
        {
            return DecimalToString(valor, casasDecimais) + Formatos.Delimitador;
        }

        public static string DecimalToString(this decimal valor, Int32 casasDecimais = 2)
        {
            return HelperDecimal.FormatarCampoValor(valor, casasDecimais, 0, false);
        }
    }
}
