/*
 * Extension methods that turn values into fields of a comma-delimited line, each result starting
 * with the comma. Text is trimmed, cleaned of line breaks, parentheses and ordinal signs, and its
 * commas become spaces so a value cannot split into two fields. A positive tamanho truncates the
 * text. The default of zero leaves it at full length.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Text.RegularExpressions;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.AlterdataContabil
{
    public static class Formatos
    {
        public static string Delimitador => ",";

        public static string FormatarData(this DateTime data)
        {
            // In a custom format string "/" is the current culture's date separator, so the output
            // depends on the thread culture.
            return Delimitador + string.Format("{0:dd/MM/yyyy}", data);
        }

        public static string FormatarAlfanumerico(this string valor, int tamanho = 0)
        {
            return Delimitador + Formatar(valor.ToStringEmptyWhenNull(), tamanho);
        }

        private static string Formatar(string valor, int tamanho) 
        {
            var res = "";
            if(!string.IsNullOrWhiteSpace(valor))
              res =  valor.LimparEspacos();

            res = RemoverFormatacao(res.RemoverQuebraDeLinha());

            // Example: "AB CD" with tamanho 3 is cut to "AB " and then trimmed to "AB".
            if (res.Length > tamanho && tamanho > 0)            
                res = res.Substring(0, tamanho).Trim();
            
            return res;

        }

        private static string RemoverFormatacao(this string texto)
        {
            return Regex.Replace(texto, @"[()ºª]", string.Empty)
            .Replace(",", " ")
            .Trim().TrimStart(new char[] { }).TrimEnd(new char[] { });
        }

        public static string FormatarNumerico(this decimal valor, int casasDecimais = 2)
        {
            return Delimitador + valor.DecimalToString(casasDecimais);
        }

        public static string DecimalToString(this decimal valor, int casasDecimais = 2)
        {
            // Any comma in the formatted number becomes a dot, so the value never adds a field to
            // the delimited line.
            return valor.FormatarCampoValor(casasDecimais).Replace(",", ".");
        }        
    }
}
