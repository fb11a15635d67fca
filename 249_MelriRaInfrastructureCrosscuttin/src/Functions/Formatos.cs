/*
 * Extension methods that turn strings, ints, nullable ints and decimals into fixed-width
 * scale-file fields. Every overload goes through Formatar, which cleans the text, cuts it to the
 * width and hands it to PreencherComCaractere. Numeric fields pass Direcao.Esquerda with '0' and
 * strip punctuation and spaces. Alphanumeric fields pass Direcao.Direita with ' '.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions
{
    public static class Formatos
    {
        #region Numérico
        public static string FormatarNumericoBalanca(this string valor, int tamanho, bool removerFormatacao = true) =>
            Formatar(valor, tamanho, removerFormatacao, true, false, Direcao.Esquerda, '0');

        /// <summary>
        /// FormatarCampoValor first renders the decimal with casasDecimais. The string overload
        /// then strips any '.', ',' or space that rendering produced.
        /// </summary>
        public static string FormatarNumericoBalanca(this decimal valor, int tamanho, int casasDecimais, bool removerFormatacao = true) =>
            valor.FormatarCampoValor(casasDecimais, tamanho, removerFormatacao).FormatarNumericoBalanca(tamanho, removerFormatacao);

        public static string FormatarNumericoBalanca(this int valor, int tamanho)
        {
            var cultura = new CultureInfo("pt-BR");

            return valor.ToString(cultura).FormatarNumericoBalanca(tamanho);
        }
        #endregion


        #region Alfanumérico
        /// <summary>
        /// Punctuation is kept here because removerFormatacao is false; only tabs and line breaks
        /// are dropped.
        /// </summary>
        public static string FormatarAlfanumericoBalanca(this string valor, int tamanho) =>
            Formatar(valor, tamanho, false, false, false, Direcao.Direita, ' ');

        public static string FormatarAlfanumericoBalanca(this int valor, int tamanho)
        {
            var cultura = new CultureInfo("pt-BR");

            return Formatar(valor.ToString(cultura), tamanho, true, false, false, Direcao.Direita, ' ');
        }

        /// <summary>
        /// A null value becomes an empty string, so the field is made only of filler characters.
        /// </summary>
        public static string FormatarAlfanumericoBalanca(this int? valor, int tamanho)
        {
            return Formatar(!valor.HasValue ? string.Empty : valor.ToString(), tamanho, true, false, false, Direcao.Direita, ' ');
        }

        /// <summary>
        /// With pt-BR the decimal separator is a comma, and RemoverFormatacao deletes it: 12.5m
        /// becomes "12,5" and then "125".
        /// </summary>
        public static string FormatarAlfanumericoBalanca(this decimal valor, int tamanho)
        {
            var cultura = new CultureInfo("pt-BR");

            return Formatar(valor.ToString(cultura), tamanho, true, false, false, Direcao.Direita, ' ');
        }
        #endregion


        private static string Formatar(string valor, int tamanho, bool removerFormatacao, bool removerFormatacaoComEspacos,
            bool converterParaMaiusculo, Direcao direcao, char caracterAcrescentar)
        {
            var conteudo = "";

            // Null or whitespace-only input starts as "", so the Regex calls below never receive
            // null.
            if (!string.IsNullOrWhiteSpace(valor)) conteudo = valor.LimparEspacos();

            /*
            Um campo alfanumérico não pode conter quebra de linha na transmissão da informação.
             «\t»	TAB, tabulação horizontal
             «\n»	LF, nova linha
             «\r»	CR, carriage return
             */
            conteudo = conteudo.RemoverQuebraDeLinha();
            conteudo = removerFormatacao ? conteudo.RemoverFormatacao(removerFormatacaoComEspacos) : conteudo;
            conteudo = converterParaMaiusculo ? conteudo.ToUpper() : conteudo;

            // After the cut, Trim can shorten the text again. For example, "ABC DEF" at width 4
            // becomes "ABC " and then "ABC", and the padding step brings it back to the width. A
            // width of zero or less skips cutting.
            if (conteudo.Length > tamanho && tamanho > 0) conteudo = conteudo.Substring(0, tamanho).Trim();

            conteudo = conteudo.PreencherComCaractere(direcao, tamanho, caracterAcrescentar);

            return conteudo;
        }

        private static string RemoverQuebraDeLinha(this string texto)
        {
            return Regex.Replace(texto, @"\t|\n|\r", "");
        }

        private static string RemoverFormatacao(this string texto, bool limparEspacos = false)
        {
            // The character class holds . / ( ) º ª , and a literal hyphen at the end. Spaces are
            // removed only when limparEspacos is true.
            var removerFormatacao = Regex.Replace(texto, @"[./()ºª,-]", string.Empty);
            return !limparEspacos ? removerFormatacao : Regex.Replace(removerFormatacao, @"[ ]", string.Empty);
        }
    }
}
