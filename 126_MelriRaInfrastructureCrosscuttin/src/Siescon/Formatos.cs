/*
 * Formats values for the positional Siescon lines without any delimiter. Dates are written as
 * ddMMyyyy, and text is cleaned and optionally cut to a width. Decimals are either zero-filled to
 * a fixed width or rendered with a dot as decimal separator.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

using System.Text.RegularExpressions;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon
{
    public static class Formatos 
    {        
        public static string FormatarData(this DateTime data)
        {
            return string.Format("{0:ddMMyyyy}", data);
        }

        /// <summary>
        /// tamanho defaults to 0, which skips the cut and returns the whole cleaned value.
        /// </summary>
        public static string FormatarAlfanumerico(this string valor, Int32 tamanho = 0)
        {
            return Formatar(HelperString.ToStringEmptyWhenNull(valor), tamanho);
        }

        private static string Formatar(string valor, Int32 tamanho)
        {
            var valorFormatado = "";
            if (!string.IsNullOrWhiteSpace(valor))
                valorFormatado = HelperString.LimparEspacos(valor);

            valorFormatado = RemoverFormatacao(valorFormatado.RemoverQuebraDeLinha());

            if(valorFormatado.Length > tamanho && tamanho > 0)
                valorFormatado = valorFormatado.Substring(0, tamanho).Trim();

            return valorFormatado;
        }

        public static string FormatarNumerico(this decimal valor, Int32 casasDecimais, Int32 tamanho)
        {
            return HelperString.Formatar(HelperDecimal.FormatarCampoValor(valor, casasDecimais, tamanho), tamanho, preencherADireita: false, trim: true, caracterPreencher: '0');
        }

        /// <summary>
        /// Unlike the QuestorContabil version, this strips commas instead of semicolons, turning
        /// each into a space.
        /// </summary>
        private static string RemoverFormatacao(this string texto)
        {
            return Regex.Replace(texto, @"[()ºª]", string.Empty).Replace(",", " ").Trim().TrimStart(null).TrimEnd(null);
        }

        public static string FormatarNumerico(this decimal valor, Int32 casasDecimais = 2)
        {
            return DecimalToString(valor, casasDecimais);
        }

        /// <summary>
        /// Commas from FormatarCampoValor become dots, so a result of "10,50" from it would be
        /// written as "10.50".
        /// </summary>
        public static string DecimalToString(this decimal valor, Int32 casasDecimais = 2)
        {
            return HelperDecimal.FormatarCampoValor(valor, casasDecimais, 0, false).Replace(",",".");            
        }        
    }
}
