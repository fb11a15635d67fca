/*
 * Extension methods that turn strings, integers, decimals and dates into the fixed-width text of
 * the PhSoftwares records. Text is padded with a fill character, decimals are handed to
 * HelperString.Formatar with '0' as fill and preencherADireita false, and dates use compact digit
 * patterns with no separators.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares
{
    public static class Formatos
    {
        /// <summary>
        /// Null is first turned into a string by ToStringEmptyWhenNull, then padding lengthens it
        /// to at least tamanho. For example "AB" with width 5 and the defaults gives "AB   ".
        /// Padding never shortens, so a longer value reaches CopiarTexto at its full length.
        /// </summary>
        public static String FormatarAlfanumerico(this String valor, int tamanho, Boolean preencherADireita = true, char caracterPreencher = ' ')
        {
            var valorFormatado = HelperString.ToStringEmptyWhenNull(valor);
            valorFormatado = preencherADireita ? valorFormatado.PadRight(tamanho, caracterPreencher) : valorFormatado.PadLeft(tamanho, caracterPreencher);
            return HelperString.CopiarTexto(valorFormatado, tamanho);
        }        

        public static String FormatarNumerico(this Int32 valor, int tamanho, Boolean preencherADireita = true, char caracterPreencher = ' ')
        {
            return FormatarAlfanumerico(valor.ToString(), tamanho, preencherADireita, caracterPreencher);
        }

        public static String FormatarNumerico(this Int64 valor, int tamanho, Boolean preencherADireita = true, char caracterPreencher = ' ')
        {
            return FormatarAlfanumerico(valor.ToStringOrEmpty(), tamanho, preencherADireita, caracterPreencher);
        }

        public static string FormatarNumerico(this decimal valor, Int32 casasDecimais, int tamanho)
        {            
            return HelperString.Formatar(HelperDecimal.FormatarCampoValor(valor, casasDecimais, tamanho), tamanho, preencherADireita: false, trim: true, caracterPreencher: '0');
        }

        public static String FormatarDataMMAAAA(this DateTime data)
        {
            return data.ToString("MMyyyy");
        }

        public static String FormatarDataDDMMAAAA(this DateTime data)
        {
            return data.ToString("ddMMyyyy");
        }

        public static String FormatarHorahhmmss(this DateTime data)
        {
            return data.ToString("hhmmss");
        }
    }
}
