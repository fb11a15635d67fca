/*
 * Turns values into the pipe-delimited fields of the accounting export records. Every public
 * method returns the "|" separator followed by the field text, so a record builds its line by
 * joining its type tag with these results. Integers and strings go through one cleaning step that
 * strips layout characters and cuts to a maximum width. Dates and decimals are formatted
 * separately.
 */
using System;
using System.Text.RegularExpressions;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperDecimal;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio
{
    public static class Formatos
    {
        public static string Delimitador => "|";

        #region NUMÉRICO

        public static string FormatarNumerico(this int valor, int tamanho = 0)
        {
            return Delimitador + Formatar(valor.ToString(), tamanho);
        }

        public static string FormatarNumerico(this long valor, int tamanho = 0)
        {
            return Delimitador + Formatar(valor.ToString(), tamanho);
        }

        #endregion


        #region ALFANUMÉRICO

        public static string FormatarAlfanumerico(this string valor, int tamanho = 0)
        {
            return Delimitador + Formatar(valor.ToStringEmptyWhenNull(), tamanho);
        }

        /// <summary>
        /// A tamanho of 0 or less means no length limit. The Trim after Substring drops a space
        /// left at the cut point, so a field can end up shorter than tamanho.
        /// </summary>
        private static string Formatar(string valor, int tamanho)
        {
            var retorno = "";
            if (!String.IsNullOrWhiteSpace(valor))
            {
                retorno = Helper.HelperString.LimparEspacos(valor);
            }

            retorno = retorno.RemoverQuebraDeLinha().RemoverFormatacao();

            if (retorno.Length > tamanho && tamanho > 0)
            {
                retorno = retorno.Substring(0, tamanho).Trim();
            }

            return retorno;
        }

        #endregion
        public static string FormatarData(this DateTime valor, string formato = "dd/MM/yyyy")
        {
            // DateTime.MinValue, which is also the default of a DateTime property never set,
            // yields an empty field instead of a printed date.
            if (valor.Equals(DateTime.MinValue))
                return Delimitador;

            return Delimitador + valor.ToString(formato);
        }

        private static string RemoverFormatacao(this string texto)
        {
            // A pipe inside the text becomes a space, so it cannot be read as an extra column.
            return Regex.Replace(texto, @"[()ºª-]", String.Empty).Replace("|", " ").Trim().TrimStart().TrimEnd();
        }
        #region MONETÁRIO

        /// <summary>
        /// Here the second argument is the number of decimal places, not a maximum width as in the
        /// other overloads.
        /// </summary>
        public static string FormatarNumerico(this decimal valor, int casasDecimais = 2)
        {
            return Delimitador + DecimalToString(valor, casasDecimais);
        }

        private static string DecimalToString(this decimal valor, int casasDecimais = 2)
        {
            return Helper.HelperDecimal.FormatarCampoValor(valor, casasDecimais);
        }

        #endregion

    }
}
