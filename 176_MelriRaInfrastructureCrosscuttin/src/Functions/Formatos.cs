/*
 * Extension methods that turn strings, numbers and dates into pipe-delimited fields for record
 * Layout methods. Each EfdContribuicoes formatter converts its value to text, passes it through
 * one of two private Formatar pipelines and prepends Delimitador. A record line is therefore built
 * by concatenating fields and ending with one final delimiter. The short pipeline cleans
 * whitespace and line breaks, strips punctuation and truncates to tamanho. The long one adds an
 * optional uppercase step and pads to tamanho with a chosen character and direction.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions
{
    public static class Formatos
    {
	    /// <summary>
	    /// Every field formatter prepends this, so a field never carries its own closing pipe.
	    /// </summary>
	    public static string Delimitador
	    {
		   get => "|";
	    }


        #region Alfanumerico
		/// <summary>
		/// The SPED cleanup is on by default, so "12.345-6" becomes "|123456"; pass false to keep
		/// punctuation.
		/// </summary>
		public static string FormatarAlfanumericoEfdContribuicoes(this string valor, int tamanho = 0, bool removerFormatacao = true)
        {
            return Delimitador + Formatar(valor, tamanho, removerFormatacao);
        }

        public static string FormatarAlfanumericoEfdContribuicoes(this string valor, int tamanho, Direcao direcao, char caracterAcrescentar, bool removerFormatacao = true)
        {
            return Delimitador + Formatar(valor, tamanho, removerFormatacao, false, false, direcao, caracterAcrescentar);
        }

        /// <summary>
        /// pt-BR ToString adds no group separators for plain integers, so 1234 stays "1234".
        /// </summary>
        public static string FormatarAlfanumericoEfdContribuicoes(this int valor, int tamanho)
        {
            var culturaBr = new CultureInfo("pt-BR");
            return Delimitador + Formatar(valor.ToString(culturaBr), tamanho);
        }

        public static string FormatarAlfanumericoEfdContribuicoes(this long valor, int tamanho)
        {
            var culturaBr = new CultureInfo("pt-BR");
            return Delimitador + Formatar(valor.ToString(culturaBr), tamanho);
        }

        public static string FormatarAlfanumericoEfdContribuicoes(this long? valor, int tamanho)
        {
            // A null value yields an empty field, "|".
            string value = !valor.HasValue ? string.Empty : valor.ToString();
            return Delimitador + Formatar(value, tamanho);
        }

        /// <summary>
        /// Formatting removal is off here, so the digits pass unchanged into padding.
        /// </summary>
        public static string FormatarAlfanumericoEfdContribuicoes(this int valor, int tamanho, Direcao direcao, char caracterAcrescentar)
        {
            var culturaBr = new CultureInfo("pt-BR");
            return Delimitador + Formatar(valor.ToString(culturaBr), tamanho, false, false, false, direcao, caracterAcrescentar);
        }

		public static string FormatarAlfanumericoEfdContribuicoes(this int? valor, int tamanho, Direcao direcao, char caracterAcrescentar)
		{
			string value = !valor.HasValue ? string.Empty : valor.ToString();
			return Delimitador + Formatar(value, tamanho, false, false, false, direcao, caracterAcrescentar);
		}

		public static string FormatarAlfanumericoEfdContribuicoes(this int? valor, int tamanho)
        {
            string value = !valor.HasValue ? string.Empty : valor.ToString();
            return Delimitador + Formatar(value, tamanho);
        }

	    /// <summary>
	    /// Same as the long pipeline but without a leading delimiter.
	    /// </summary>
	    public static string FormatarAlfanumericoNfe(this string valor, int tamanho, Direcao direcao, char caracterAcrescentar)
	    {
		    return Formatar(valor, tamanho, false, false, false, direcao, caracterAcrescentar);
	    }

		/// <summary>
		/// pt-BR uses a comma decimal separator, which the SPED cleanup keeps: 1234.5m becomes
		/// "|1234,5".
		/// </summary>
		public static string FormatarAlfanumericoEfdContribuicoes(this decimal valor, int tamanho)
        {
            var culturaBr = new CultureInfo("pt-BR");
            return Delimitador + Formatar(valor.ToString(culturaBr), tamanho);
        }
        #endregion

        #region Nemerico
		public static string FormatarNumericoEfdContribuicoes(this string valor, int tamanho, bool removerFormatacao = true)
        {
            return Delimitador + Formatar(valor, tamanho, removerFormatacao);
        }

		public static string FormatarNumericoEfdContribuicoes(this decimal valor, int tamanho, int casasDecimais, bool removerFormatacao = true)
        {
            // The text from HelperDecimal is cleaned and truncated again by the string overload,
            // which adds the delimiter.
            return HelperDecimal.FormatarCampoValor(valor, casasDecimais, tamanho, false).FormatarNumericoEfdContribuicoes(tamanho, removerFormatacao);
        }

        /// <summary>
        /// A null value becomes an empty field ("|"), not zero, unless formatarZero asks for it to
        /// be written as zero.
        /// </summary>
        public static string FormatarNumericoEfdContribuicoes(this decimal? valor, int tamanho = 0, int casasDecimais = 2, bool removerFormatacao = true, bool formatarZero = false)
        {
	        if (formatarZero)
		        valor = valor ?? decimal.Zero;
	        return (!valor.HasValue ? string.Empty : HelperDecimal.FormatarCampoValor(Convert.ToDecimal(valor), casasDecimais, tamanho, false))
		        .FormatarNumericoEfdContribuicoes(tamanho, removerFormatacao);
        }

        /// <summary>
        /// Size 0 means the number is never truncated.
        /// </summary>
        public static string FormatarNumericoEfdContribuicoes(this int valor, int tamanho = 0)
        {
            var culturaBr = new CultureInfo("pt-BR");
            return valor.ToString(culturaBr).FormatarNumericoEfdContribuicoes(tamanho);
        }

        /// <summary>
        /// Unlike the int overload, this uses the current culture's ToString.
        /// </summary>
        public static string FormatarNumericoEfdContribuicoes(this long? valor, int tamanho)
        {
            return (!valor.HasValue ? string.Empty : valor.ToString())
		        .FormatarNumericoEfdContribuicoes(tamanho);
        }

        public static string FormatarNumericoEfdContribuicoes(this int? valor, int tamanho)
        {
	        return (!valor.HasValue ? string.Empty : valor.ToString())
		        .FormatarNumericoEfdContribuicoes(tamanho);
        }

	    public static string FormatarNumericoEfdContribuicoes(this long valor, int tamanho)
	    {
		    return valor.ToString().FormatarNumericoEfdContribuicoes(tamanho);
	    }

		public static string FormatarDataEfdContribuicoes(this DateTime data)
        {
            // A date whose day is DateTime.MinValue's becomes an empty field instead of a
            // formatted date.
            return data.Date != DateTime.MinValue.Date ? Delimitador + data.FormatarData(FormatoData.DdMmAaaa) : Delimitador + string.Empty;
        }

		public static string FormatarDataEfdContribuicoes(this DateTime data, FormatoData formato)
        {
            return data.Date != DateTime.MinValue.Date ? Delimitador + data.FormatarData(formato) : Delimitador + string.Empty;
        }

		public static string FormatarDataEfdContribuicoes(this DateTime? data)
        {
	        // This compares the full value against MinValue, so only the exact MinValue instant
	        // gives an empty field.
	        return data.HasValue && data != DateTime.MinValue ? Delimitador + data.ToDateTimeOrMinValue().FormatarData(FormatoData.DdMmAaaa) : Delimitador + string.Empty;
        }

		public static string FormatarHoraEfdContribuicoes(this DateTime data)
        {
            // The full DateTime is compared, so a MinValue date with a nonzero time is still
            // formatted.
            return data != DateTime.MinValue ? Delimitador + data.FormatarHora(FormatoHora.HHmm) : Delimitador + string.Empty;
        }
        #endregion

        #region Métodos
		/// <summary>
		/// Null or whitespace input starts as "", so the steps below never see null and blank
		/// yields an empty field.
		/// </summary>
		private static string Formatar(string valor, int tamanho, bool removerFormatacao = true)
        {
            string valorLocal = "";

            if (!string.IsNullOrWhiteSpace(valor))
            {
                valorLocal = valor.LimparEspacos();
            }

            valorLocal = valorLocal.RemoverQuebraDeLinha();

            // Without cleanup, a "|" inside the value survives and would split the field when the
            // line is read.
            valorLocal = removerFormatacao ? valorLocal.RemoverFormatacaoSped() : valorLocal;

            // Size 0 or less disables truncation; "AB CD" with size 3 becomes "AB " and then "AB"
            // after Trim.
            if (valorLocal.Length > tamanho && tamanho > 0)
            {
                valorLocal = valorLocal.Substring(0, tamanho).Trim();
            }

            return valorLocal;
        }

		/// <summary>
		/// The three flags and the padding arguments are positional, so callers pass false, false,
		/// false to skip cleanup and uppercasing.
		/// </summary>
		private static string Formatar(string valor, int tamanho, bool removerFormatacao, bool removerFormatacaoComEspacos, bool converterParaMaiusculo, Direcao direcao, char caracterAcrescentar)
        {
            string valorLocal = "";

            if (!string.IsNullOrWhiteSpace(valor))
            {
                valorLocal = valor.LimparEspacos();
            }

            valorLocal = valorLocal.RemoverQuebraDeLinha();

            // This variant also strips commas, unlike the SPED cleanup, and removes spaces only
            // when removerFormatacaoComEspacos is true.
            valorLocal = removerFormatacao ? valorLocal.RemoverFormatacao(removerFormatacaoComEspacos) : valorLocal;

            valorLocal = converterParaMaiusculo ? valorLocal.ToUpper() : valorLocal;

            if (valorLocal.Length > tamanho && tamanho > 0)
            {
                valorLocal = valorLocal.Substring(0, tamanho).Trim();
            }

            // Padding runs after truncation, so a trimmed value can be padded back up to tamanho.
            valorLocal = valorLocal.PreencherComCaractere(direcao, tamanho, caracterAcrescentar);
            return valorLocal;
        }

        private static string RemoverFormatacao(this string texto, bool limparEspacos = false)
        {
            // Strips . / ( ) º ª , and -, so "(11) 1234-5678" becomes "11 12345678" when spaces
            // are kept.
            string textoTemp = System.Text.RegularExpressions.Regex.Replace(texto, @"[./()ºª,-]", string.Empty);
            return limparEspacos ? System.Text.RegularExpressions.Regex.Replace(textoTemp, @"[ ]", string.Empty) : textoTemp;
        }

		private static string RemoverFormatacaoSped(this string texto, bool limparEspacos = true)
        {
            // The commas are kept and "|" is turned into a space, so a value cannot break the
            // delimiter layout; the result is then trimmed.
            string textoTemp = System.Text.RegularExpressions.Regex.Replace(texto, @"[./()ºª-]", string.Empty).Replace("|", " ");
            return limparEspacos ? textoTemp.Trim().TrimStart().TrimEnd() : textoTemp;
        }
        #endregion
    }
}
