/*
 * Fits values into fixed-width inventory fields. Every public overload ends in Formatar, which
 * cleans the text, optionally strips punctuation, cuts it to the width and hands it to
 * HelperString.PreencherComCaractere with a direction and fill character. Alphanumeric overloads
 * use Direcao.Direita with spaces, numeric ones Direcao.Esquerda with spaces or '0'.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.Types
{
    public static class Formatos
    {
        #region Alfanumérico

        public static string FormatarAlfanumericoInventario(this string valor, int tamanho)
        {
            return Formatar(valor, tamanho, false, false, false, Direcao.Direita);
        }

        /// <summary>
        /// Null or whitespace-only input becomes empty text; otherwise HelperString.LimparEspacos
        /// runs first. Tabs, CR and LF are then removed. Text longer than a positive width keeps
        /// its leading characters with trailing spaces trimmed, e.g. "ABCDEFG" at width 5 becomes
        /// "ABCDE"; a width of zero or less skips the cut.
        /// </summary>
        private static string Formatar(string valor, int tamanho, bool removerFormatacao, bool removerFormatacaoComEspacos, bool converterParaMaiusculo, Direcao direcao, char caracterAcrescentar = ' ')
        {
            var valorFormatado = "";
            if (!string.IsNullOrWhiteSpace(valor))
            {
                valorFormatado = HelperString.LimparEspacos(valor);
            }


            valorFormatado = RemoverQuebraDeLinha(valorFormatado);

            valorFormatado = removerFormatacao ? RemoverFormatacao(valorFormatado, removerFormatacaoComEspacos) : valorFormatado;
            valorFormatado = converterParaMaiusculo ? valorFormatado.ToUpper() : valorFormatado;

            if ((valorFormatado.Length > tamanho) && (tamanho > 0))
            {
                valorFormatado = valorFormatado.Substring(0, tamanho).Trim();
            }

            valorFormatado = HelperString.PreencherComCaractere(valorFormatado, direcao, tamanho, caracterAcrescentar);

            return valorFormatado;
        }

        private static string RemoverQuebraDeLinha(this string texto)
        {
            return Regex.Replace(texto, @"\t|\n|\r", "");
        }
        /// <summary>
        /// Deletes . / ( ) º ª , and -, and also spaces when limparEspacos is set.
        /// </summary>
        private static string RemoverFormatacao(this string texto, bool limparEspacos = false)
        {
            string retorno = Regex.Replace(texto, "[./()ºª,-]", string.Empty);
            return !limparEspacos ? retorno : Regex.Replace(retorno, "[ ]", string.Empty);
        }

        public static string FormatarAlfanumericoInventario(this int valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            return Formatar(valor.ToString(culture), tamanho, true, false, false, Direcao.Direita);
        }

        /// <summary>
        /// Null becomes empty text; a value is converted with the current culture rather than
        /// pt-BR.
        /// </summary>
        public static string FormatarAlfanumericoInventario(this int? valor, int tamanho)
        {
            return Formatar((!valor.HasValue ? string.Empty : valor.ToString()), tamanho, true, false, false, Direcao.Direita);
        }

        /// <summary>
        /// Punctuation is stripped after conversion: 12.5m gives "12,5" in pt-BR, then "125"; a
        /// minus sign is dropped too.
        /// </summary>
        public static string FormatarAlfanumericoInventario(this decimal valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            return Formatar(valor.ToString(culture), tamanho, true, false, false, Direcao.Direita);
        }

        #endregion

        # region Numérico

        public static string FormatarNumericoInventario(this string valor, int tamanho, bool preencherCom0 = false, bool removerFormatacao = false)
        {
            char caracter = preencherCom0 ? '0' : ' ';

            return Formatar(valor, tamanho, removerFormatacao, true, false, Direcao.Esquerda, caracter);
        }

        /// <summary>
        /// Converts the decimal with HelperDecimal.FormatarCampoValor, then applies the string
        /// rules; punctuation, and then spaces as well, is stripped only when removerFormatacao is
        /// true.
        /// </summary>
        public static string FormatarNumericoInventario(this decimal valor, int tamanho, int casasDecimais, bool preencherCom0 = false, bool removerFormatacao = false)
        {
            return FormatarNumericoInventario(HelperDecimal.FormatarCampoValor(valor, casasDecimais, tamanho), tamanho, preencherCom0, removerFormatacao);
        }

        public static string FormatarNumericoInventario(this int valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            return FormatarNumericoInventario(valor.ToString(culture), tamanho);
        }

        #endregion
    }
}
