using System;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal
{
    /// <summary>
    /// Classe responsável por agrupar métodos para formatação de dados
    /// </summary>
    public static class Formatos
    {
        /// <summary>
        /// Retorna o Delimitador comum para o arquivo
        /// </summary>
        public static string Delimitador => "|";

        /// <summary>
        /// Formata o campo para data
        /// </summary>
        public static string FormatarData(this DateTime data)
        {
            // DateTime.MinValue, the default of an unset date, is written as an empty field after
            // the delimiter instead of year one.
            return $"{Delimitador}{(data == DateTime.MinValue ? string.Empty : string.Format("{0:yyyyMMdd}", data))}";
        }

        /// <summary>
        /// Formata o campo para hora
        /// </summary>
        public static string FormatarHora(this DateTime data)
        {
            return $"{Delimitador}{(data == DateTime.MinValue ? string.Empty : string.Format("{0:HH:mm:ss}", data))}";
        }

        /// <summary>
        /// Formata o campo para inteiro
        /// </summary>
        public static string FormatarInteiro(this int valor)
        {
            return $"{Delimitador}{valor}";
        }

        /// <summary>
        /// Formata o campo inteiro longo
        /// </summary>
        public static string FormatarLong(this long valor, int tamanho)
        {
            // The delimiter is put inside the value and then RemoverFormatacao turns it into a
            // space and trims it off. Together with the delimiter added by FormatarAlfanumerico,
            // this leaves a single one.
            return FormatarAlfanumerico($"{Delimitador}{valor}", tamanho);
        }

        /// <summary>
        /// Formata o campo para boleano
        /// </summary>
        public static string FormatarBoleano(this bool valor)
        {
            return $"{Delimitador}{(valor ? "S" : "N")}";
        }

        /// <summary>
        /// Formata o campo para decimal
        /// </summary>
        public static string FormatarNumerico(this decimal valor, int casasDecimais = 2)
        {
            return Delimitador + DecimalToString(valor, casasDecimais);
        }

        /// <summary>
        /// Converte decimal em string com um tamanho definido
        /// </summary>
        public static string DecimalToString(this decimal valor, int casasDecimais = 2)
        {
            // The comma is swapped for a dot so the decimal separator does not depend on the
            // culture used by the helper's output.
            return Helper.HelperDecimal.FormatarCampoValor(valor, casasDecimais, 0, false).Replace(",", ".");
        }

        /// <summary>
        /// Formata o campo para string
        /// </summary>
        public static string FormatarAlfanumerico(this string valor, int tamanho)
        {
            return Delimitador + Formatar(HelperString.ToStringEmptyWhenNull(valor), tamanho);
        }

        private static string Formatar(string valor, int tamanho)
        {
            string retorno = "";
            // Null has already become an empty string. Whitespace-only input stays "", so it
            // writes an empty field.
            if (!string.IsNullOrWhiteSpace(valor))
            {
                retorno = HelperString.LimparEspacos(valor);
            }
            // Cleaning runs before the cut, so removed characters do not count against the size.
            retorno = HelperString.RemoverQuebraDeLinha(retorno).RemoverFormatacao();
            // A size of zero or less disables the cut.
            if (retorno.Length > tamanho && tamanho > 0)
            {
                // The text is trimmed again after cutting. With size 4, "ABC DEF" becomes "ABC",
                // so a field can end up shorter than its size.
                retorno = retorno.Substring(0, tamanho).Trim();
            }
            return retorno;
        }

        /// <summary>
        /// Remove formatação de campos que não podem ter caracteres especiais Ex: CNPJ, números de telefone
        /// </summary>
        private static string RemoverFormatacao(this string texto)
        {
            // Parentheses, ordinal signs and hyphens are dropped. A delimiter inside a value
            // becomes a space so it cannot split the field in two.
            return Regex.Replace(texto, "[()ºª-]", string.Empty).Replace(Delimitador, " ").Trim().TrimStart().TrimEnd();
        }
    }
}
