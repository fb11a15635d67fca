/*
 * Extension methods that turn record values into fixed-width text fields for the price-lookup
 * layouts, all routed through Formatar. The numeric variants strip punctuation and spaces and fill
 * with '0'. The alphanumeric ones keep spaces and fill with ' '.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Functions
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Globalization;
    using System.Text.RegularExpressions;

    public static class Formatos
    {
        /// <summary>
        /// Field separator for the Elgin, Gertec and Tanca layouts; Sweda uses
        /// DelimitadorCsvConsultaPreco instead.
        /// </summary>
        public static string Delimitador { get { return "|"; } }

        public static string DelimitadorCsvConsultaPreco { get { return ";"; } }

        #region Métodos de formatação Consulta Preço

        /// <summary>
        /// Strips punctuation and spaces, uppercases, truncates, then pads with '0' on the
        /// left.
        /// </summary>
        public static string FormatarNumericoConsultaPreco(this string valor, int tamanho, bool removerFormatacao = true, bool converterParaMaiusculo = true)
        {
            // With removerFormatacao false, spaces survive as well, because the space flag is only
            // read inside RemoverFormatacao.
            return Formatar(valor, tamanho, removerFormatacao, true, converterParaMaiusculo, Direcao.Esquerda, '0');
        }

        /// <summary>
        /// Null or blank input becomes an empty string that is padded to the full width. Truncation
        /// is skipped when tamanho is zero or negative. The Trim after Substring can shorten a cut
        /// that ends in a space, and the final padding then refills it.
        /// </summary>
        private static string Formatar(string valor, int tamanho, bool removerFormatacao, bool removerFormatacaoComEspacos, bool converterParaMaiusculo, Direcao direcao, char caracterAcrescentar)
        {
            var resultado = "";
            if (!string.IsNullOrWhiteSpace(valor))
            {
                resultado = valor.LimparEspacos();
            }

            resultado = resultado.RemoverQuebraDeLinha();
            resultado = (removerFormatacao) ? resultado.RemoverFormatacao(removerFormatacaoComEspacos) : resultado;
            resultado = (converterParaMaiusculo) ? resultado.ToUpper() : resultado;

            if ((resultado.Length > tamanho) && (tamanho > 0))
            {
                resultado = resultado.Substring(0, tamanho).Trim();
            }

            resultado = resultado.PreencherComCaractere(direcao, tamanho, caracterAcrescentar);

            return resultado;
        }

        private static string RemoverQuebraDeLinha(this string texto)
        {
            // Deletes tabs and line breaks outright, so "A\nB" becomes "AB" with no space between.
            return Regex.Replace(texto, @"\t|\n|\r", "");
        }

        private static string RemoverFormatacao(this string texto, bool limparEspacos = false)
        {
            // Strips . / ( ) º ª , and -. For example, "(11) 1.234-5" becomes "11 12345", or
            // "1112345" when limparEspacos is true.
            var retorno = Regex.Replace(texto, "[./()ºª,-]", string.Empty);

            if (!limparEspacos)
            {
                return retorno;
            }

            return Regex.Replace(retorno, "[ ]", string.Empty);
        }

        public static string FormatarNumericoConsultaPreco(this decimal valor, int tamanho, int casasDecimais, bool removerFormatacao = true)
        {
            // FormatarCampoValor takes decimal places first and width second. Its output is
            // cleaned again, so any '.' or ',' it emits is stripped when removerFormatacao is
            // true.
            return valor.FormatarCampoValor(casasDecimais, tamanho, false).FormatarNumericoConsultaPreco(tamanho, removerFormatacao);
        }

        public static string FormatarNumericoConsultaPreco(this int valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            // The '-' of a negative value is one of the characters RemoverFormatacao strips, so
            // the field carries no sign.
            return valor.ToString(culture).FormatarNumericoConsultaPreco(tamanho, true, true);
        }

        public static string FormatarAlfanumericoConsultaPreco(this string valor, int tamanho, bool converterParaMaiusculo = false)
        {
            return Formatar(valor, tamanho, false, false, converterParaMaiusculo, Direcao.Direita, ' ');
        }

        public static string FormatarAlfanumericoConsultaPreco(this int valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            return Formatar(valor.ToString(culture), tamanho, true, false, false, Direcao.Direita, ' ');
        }

        public static string FormatarAlfanumericoConsultaPreco(this int? valor, int tamanho)
        {
            // Null yields an all-space field; a value is converted with the current culture,
            // unlike the pt-BR overloads.
            return Formatar(!valor.HasValue ? string.Empty : valor.ToString(), tamanho, true, false, false, Direcao.Direita, ' ');
        }

        public static string FormatarAlfanumericoConsultaPreco(this decimal valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            // pt-BR writes a comma as the decimal separator, and trailing zeros are kept: 12.50m
            // is written "12,50", and RemoverFormatacao then drops the comma to give "1250".
            return Formatar(valor.ToString(culture), tamanho, true, false, false, Direcao.Direita, ' ');
        }

        #endregion
    }
}
