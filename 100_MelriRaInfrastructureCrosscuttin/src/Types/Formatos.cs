using System.Globalization;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    /// <summary>
    /// Classe de Formatos que permitem a formatação dos campos que serão escritos
    /// no arquivo
    /// </summary>
    public static class Formatos
    { 
        /// <summary>
        /// Caracter que serve como delimitador entre os campos de um texto
        /// </summary>
        public static string Delimitador => "|";

        /// <summary>
        /// Método de extensão que formatas as strings para serem gravadas no
        /// arquivo PAF-ECF
        /// </summary>
        /// <param name="valor">Instancia que receberá a formatação</param>
        /// <param name="tamanho">Tamanho do campo de saída</param>
        /// <param name="maiusculo">Deixar o caracter em maisculo ?</param>
        /// <returns>Retorna o valor sem carcters que não o deixariam no formato específicado</returns>
        public static string FormatarAlfanumericoPafEcf(this string valor, int tamanho, bool maiusculo = false)
        {
            // Text fields keep their punctuation; only line breaks and the excess length are
            // removed before padding.
            return Formatar(valor, tamanho, false, false, maiusculo, Direcao.Direita, ' ');
        }

        /// <summary>
        /// Método de extensão que evidencia o valor quando a chave do registro não é válida
        /// </summary>
        /// <param name="valor">Instancia que receberá a formatação</param>
        /// <param name="chaveValida">Indica se a chave do registro é válida</param>
        /// <returns>Retorna o valor original ou com os espaços substituídos por '?'</returns>
        public static string Evidenciar(this string valor, bool chaveValida) 
        {
            // With a valid key the value is returned untouched, so padding spaces stay as spaces.
            if (chaveValida) 
            {
                return valor;
            }
            
            // With an invalid key every space becomes '?', padding included. A field of length 1
            // is always replaced by a single "?", even when it held a real character.
            if(valor.Length != 1)
            {
                return valor.Replace(" ","?");
            }

            return "?";
        }

        /// <summary>
        /// Método de extensão que formatas as strings para serem gravadas no
        /// arquivo PAF-ECF
        /// </summary>
        /// <param name="valor">Instancia que receberá a formatação</param>
        /// <param name="tamanho">Tamanho do campo de saída</param>
        /// <returns>Retorna o valor sem carcters que não o deixariam no formato específicado</returns>
        public static string FormatarAlfanumericoPafEcf(this int valor, int tamanho)
        {
            // The pt-BR culture fixes the sign and digits. The number then goes through the
            // cleaning step, which also strips '-', so a negative value loses its sign.
            var culture = new CultureInfo("pt-BR");
            return Formatar(valor.ToString(culture), tamanho, true, false, false, 
                Direcao.Direita, ' ');
        }

        /// <summary>
        /// Método de extensão que formata o valor inteiro em string alfanumérica de acordo com o Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Instância que receberá a formatação</param>
        /// <param name="tamanho">Tamanho do campo de saída</param>
        /// <returns>Retorna o valor sem caracteres que não o deixariam no formato especificado</returns>
        public static string FormatarAlfanumericoPafEcf(this long valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            return Formatar(valor.ToString(culture), tamanho, true, false, false,
                Direcao.Direita, ' ');
        }

        /// <summary>
        /// Método de extensão que formata o valor inteiro em string alfanumérica de acordo com o Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Instância que receberá a formatação</param>
        /// <param name="tamanho">Tamanho do campo de saída</param>
        /// <returns>Retorna o valor sem caracteres que não o deixariam no formato especificado</returns>
        public static string FormatarAlfanumericoPafEcf(this int? valor, int tamanho)
        {
            // A null value becomes an empty string, which is then padded with spaces to the full
            // field width.
            return Formatar(valor == null ? string.Empty : valor.ToString(), tamanho, true, false, false,
                Direcao.Direita, ' ');
        }

        /// <summary>
        /// Método de extensão que formata o valor decimal em string alfanumérica de acordo com o Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Instanância que receberá a formatação</param>
        /// <param name="tamanho">Tamanho do campo de saída</param>
        /// <returns>Retorna o valor sem caracteres que não o deixariam no formato especificado</returns>
        public static string FormatarAlfanumericoPafEcf(this decimal valor, int tamanho)
        {
            // pt-BR writes the decimal separator as ','. The cleaning step removes it, so 12.5m
            // becomes "125" before padding.
            var culture = new CultureInfo("pt-BR");
            return Formatar(valor.ToString(culture), tamanho, true, false, false, Direcao.Direita, ' ');
        }

        /// <summary>
        /// Shared pipeline for fixed-width fields, in this order: trim spaces, drop line breaks,
        /// optionally strip punctuation, optionally upper-case, truncate, then pad with
        /// caracterAcrescentar toward direcao. Truncation must come before padding so the result
        /// never exceeds tamanho.
        /// </summary>
        private static string Formatar(string valor, int tamanho, bool removerFormatacao, bool removerFormatacaoComEspacos,
            bool converterParaMaiusculo, Direcao direcao, char caracterAcrescentar)
        {
            var resultado = "";

            // Null or blank input starts as "", so such a field comes out as padding only.
            if (!string.IsNullOrWhiteSpace(valor))
            {
                resultado = valor.LimparEspacos();
            }

            // Tabs and line breaks would split a record across lines in the output file.
            resultado = RemoverQuebraDeLinha(resultado);
            resultado = removerFormatacao
                ? RemoverFormatacao(resultado, removerFormatacaoComEspacos)
                : resultado;

            resultado = converterParaMaiusculo
                ? resultado.ToUpper()
                : resultado;

            // A tamanho of zero or less turns truncation off. Trimming after the cut can make the
            // value shorter, e.g. "ABC DEF" with tamanho 4 gives "ABC " and then "ABC", which the
            // padding fills back to 4.
            if (resultado.Length > tamanho && tamanho > 0)
            {
                resultado = resultado.Substring(0, tamanho).Trim();
            }

            resultado = resultado.PreencherComCaractere(direcao, tamanho, caracterAcrescentar);

            return resultado;
        }


        /// <summary>
        /// Método de extensão para limpar o conteudo de uma string do valores de CPF e CNPJ
        /// </summary>
        /// <param name="texto">Texto com formatação</param>
        /// <returns>Texto sem a formatação</returns>
        public static string RemoverFormatacao(this string texto, bool limparEspacos = false)
        {
            // Null and empty both give "", so callers never receive null.
            if(string.IsNullOrEmpty(texto))
            {
                return string.Empty;
            }
             
            // Strips . / ( ) º ª , and -, so "12.345.678/0001-90" becomes "12345678000190".
            var semFormatacao = Regex.Replace(texto, @"[./()ºª,-]", String.Empty);
            // Spaces are kept unless limparEspacos is set; the numeric formatters set it so inner
            // spaces cannot sit between digits.
            if (!limparEspacos)
            { 
                return semFormatacao;
            }

            return Regex.Replace(semFormatacao, @"[ ]", String.Empty);

        }

        private static string RemoverQuebraDeLinha(this string texto)
        {
            return Regex.Replace(texto, @"\t|\n|\r", "");
        }

        /// <summary>
        /// Método de extensão que formata o inteiro em string com campo numérico do Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Valor inteiro que será formatado</param>
        /// <param name="tamanho">Tamanho do campo no arquivo</param>
        /// <returns>Retorna o valor de acordo com a formatação</returns>
        public static string FormatarNumericoPafEcf(this string valor, int tamanho)
        {
            // Numeric fields lose punctuation and spaces and are filled with '0' instead of ' '.
            return Formatar(valor, tamanho, true, true, false, Direcao.Esquerda, '0');
        }

        /// <summary>
        /// Método de extensão que formata o inteiro em string com campo numérico do Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Valor inteiro que será formatado</param>
        /// <param name="tamanho">Tamanho do campo no arquivo</param>
        /// <returns>Retorna o valor de acordo com a formatação</returns>
        public static string FormatarNumericoPafEcf(this int valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            return valor.ToString(culture).FormatarNumericoPafEcf(tamanho);
        }

        /// <summary>
        /// Método de extensão que formata o inteiro em string com campo numérico do Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Valor inteiro que será formatado</param>
        /// <param name="tamanho">Tamanho do campo no arquivo</param>
        /// <returns>Retorna o valor de acordo com a formatação</returns>
        public static string FormatarNumericoPafEcf(this long valor, int tamanho)
        {
            var culture = new CultureInfo("pt-BR");
            return valor.ToString(culture).FormatarNumericoPafEcf(tamanho);
        }

        /// <summary>
        /// Método de extensão que formata o decimal em string com campo numérico do Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Valor decimal que será formatado</param>
        /// <param name="tamanho">Tamanho do campo no arquivo</param>
        /// <returns>Retorna o valor de acordo com a formatação</returns>
        public static string FormatarNumericoPafEcf(this decimal valor, int tamanho, int casasDecimais, bool removerFormatacao = false)
        {
            // FormatarCampoValor builds the text with casasDecimais digits; the result is then
            // cleaned and zero-filled like any numeric field.
            return FormatarNumericoPafEcf(valor.FormatarCampoValor(casasDecimais, tamanho, removerFormatacao), tamanho);
        }


        /// <summary>
        /// Método de extensão que formata a string em campo alfanumérico para a tabela técnica do Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Valor que será formatado</param>
        /// <param name="tamanho">Tamanho do campo no arquivo</param>
        /// <returns>Retorna o valor de acordo com a formatação</returns>
        public static string FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(this string valor, int tamanho, bool removerFormatacao = true)
        {
            // A '|' inside the value is changed to a space so it cannot be read as a field
            // delimiter. Each field carries its leading delimiter, and the record adds the closing
            // one.
            return Delimitador + Formatar(valor.Replace("|"," "), tamanho, removerFormatacao);
        }

        /// <summary>
        /// Método de extensão que formata o inteiro em string com campo numérico para a tabela técnica do Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Valor inteiro que será formatado</param>
        /// <param name="tamanho">Tamanho do campo no arquivo</param>
        /// <returns>Retorna o valor de acordo com a formatação</returns>
        public static string FormatarNumericoPafEcfTabIndiceTecnicoProducao(this string valor, int tamanho)
        {
            // Unlike the alphanumeric variant, '|' is not replaced here; the cleaning step removes
            // punctuation and spaces, then the value is zero-filled to tamanho.
            return Delimitador + Formatar(valor, tamanho, true, true, false, Direcao.Esquerda, '0');
        }

        /// <summary>
        /// Método de extensão que formata o valor decimal em string alfanumérica de acordo com o Layout do PAF-ECF
        /// </summary>
        /// <param name="valor">Instanância que receberá a formatação</param>
        /// <param name="casasDecimais">Quantidade de casas decimais do valor</param>
        /// <returns>Retorna o valor formatado precedido do delimitador</returns>
        public static string FormatarAlfanumericoPafEcfTabIndiceTecnicoProducao(this decimal valor, int casasDecimais)
        {
            // A tamanho of 0 is passed, and this value is not truncated or padded afterwards, so
            // its width follows the number of digits.
            var valorFormatado = valor.FormatarCampoValor(casasDecimais,0, false);
            return Delimitador + valorFormatado;

        }

        /// <summary>
        /// Variant for delimited records: it trims and cuts to tamanho but never pads, so fields
        /// keep their natural length between delimiters.
        /// </summary>
        private static string Formatar(string valor, int tamanho, bool removerFormatacao = true)
        {
            var resultado = "";
            if (!string.IsNullOrWhiteSpace(valor))
            {
                resultado = valor.LimparEspacos();
            }
            resultado = RemoverQuebraDeLinha(resultado);
            resultado = removerFormatacao ? RemoverFormatacao(resultado, false) : resultado;

            if (resultado.Length > tamanho && tamanho > 0)
            {
                resultado = resultado.Substring(0, tamanho).Trim();
            }

            return resultado;
        }
    }
}
