using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TalriBex.Framework.Helpers
{
    /// <summary>
    /// The conversions, text clean-ups, document checks and enum look-ups that 003-023 call on the
    /// values read from the source databases. A value that cannot be converted gives the type's
    /// default (0, DateTime.MinValue, false, the enum's default member) rather than an exception.
    /// </summary>
    public static partial class HelperExtensions
    {
        private static readonly CultureInfo Brasil = new CultureInfo("pt-BR");

        #region Objects

        public static bool Is<T>(this object obj) => obj is T;

        public static bool IsNull(this object obj) => obj == null;

        /// <summary>
        /// Whether the value is there at all (not null).
        /// </summary>
        public static bool Is(this object obj) => obj != null;

        public static bool IsFalse(this bool valor) => !valor;

        #endregion

        #region Numbers and dates

        /// <summary>
        /// Accepts both the invariant "1234.5" and the Brazilian "1.234,5"; anything else is 0.
        /// </summary>
        public static decimal ToDecimal(this string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return 0m;

            valor = valor.Trim();
            var estilo = NumberStyles.Number | NumberStyles.AllowExponent;

            if (valor.Contains(",") && decimal.TryParse(valor, estilo, Brasil, out var brasileiro))
                return brasileiro;

            return decimal.TryParse(valor, estilo, CultureInfo.InvariantCulture, out var invariante) ? invariante : 0m;
        }

        public static decimal ToDecimal(this double valor) => (decimal) valor;

        public static decimal ToDecimal(this double? valor) => (decimal) (valor ?? 0d);

        public static decimal ToDecimalAndRound(this double valor, int casasDecimais) => Math.Round((decimal) valor, casasDecimais);

        public static decimal ToDefaultDecimal(this decimal? valor) => valor ?? 0m;

        public static int ToInt(this string valor)
            => int.TryParse(valor?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var numero) ? numero : (int) valor.ToDecimal();

        public static int? ToNullableInt(this string valor)
            => int.TryParse(valor?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var numero) ? numero : (int?) null;

        public static int ToDefaultInt(int? valor, int padrao) => valor ?? padrao;

        public static long ToLong(this string valor)
            => long.TryParse(valor?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var numero) ? numero : 0L;

        public static ulong ToULong(this string valor)
            => ulong.TryParse(valor?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var numero) ? numero : 0UL;

        /// <summary>
        /// "S", "SIM", "T", "TRUE" and "1" are true, whatever the case; anything else is false.
        /// </summary>
        public static bool ToBool(this string valor)
            => new[] { "S", "SIM", "T", "TRUE", "1" }.Contains((valor ?? string.Empty).Trim().ToUpperInvariant());

        /// <summary>
        /// Day first ("31/12/2020 10:00", "31-12-2020") as the source systems write dates, then the
        /// invariant forms; anything else is DateTime.MinValue.
        /// </summary>
        public static DateTime ToDateTime(this string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return DateTime.MinValue;

            return DateTime.TryParse(valor.Trim(), Brasil, DateTimeStyles.AllowWhiteSpaces, out var data)
                   || DateTime.TryParse(valor.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out data)
                ? data
                : DateTime.MinValue;
        }

        public static DateTime ToDateTimeMinValue(this DateTime? data) => data ?? DateTime.MinValue;

        #endregion

        #region Text

        /// <summary>
        /// The value's text, or an empty string for null; ToStringEmpty(texto) is the same for a
        /// string called by its simple name.
        /// </summary>
        public static string ToStringEmpty(this object valor) => valor?.ToString() ?? string.Empty;

        public static string ToStringEmpty(string valor) => valor ?? string.Empty;

        public static bool IsNullOrEmpty(this string valor) => string.IsNullOrEmpty(valor);

        public static string ToDefaultString(this string valor, string padrao) => string.IsNullOrWhiteSpace(valor) ? padrao : valor;

        public static string ApenasNumeros(this string valor) => new string((valor ?? string.Empty).Where(char.IsDigit).ToArray());

        /// <summary>
        /// The digits, or "0" when there are none.
        /// </summary>
        public static string ApenasNumerosZerado(this string valor)
        {
            var numeros = valor.ApenasNumeros();
            return numeros.Length == 0 ? "0" : numeros;
        }

        public static string RemoverLetras(this string valor) => new string((valor ?? string.Empty).Where(c => !char.IsLetter(c)).ToArray());

        /// <summary>
        /// Keeps letters, digits and spaces: "123.456.789-09" gives "12345678909".
        /// </summary>
        public static string RetirarCaracterEspecial(this string valor)
            => new string((valor ?? string.Empty).Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());

        public static string RemoverEspacosEmBranco(this string valor) => new string((valor ?? string.Empty).Where(c => !char.IsWhiteSpace(c)).ToArray());

        public static string RemoverEspacosInicioFim(this string valor) => (valor ?? string.Empty).Trim();

        public static string RetirarQuebraDeLinha(this string valor) => Regex.Replace(valor ?? string.Empty, @"\r\n|\r|\n", " ");

        /// <summary>
        /// The text before the first blank: "123 A" gives "123".
        /// </summary>
        public static string RemoverTextoAposEspacoEmBranco(this string valor)
        {
            valor = (valor ?? string.Empty).Trim();
            var espaco = valor.IndexOf(' ');
            return espaco < 0 ? valor : valor.Substring(0, espaco);
        }

        public static string RemoverAcentos(this string valor)
        {
            if (string.IsNullOrEmpty(valor))
                return valor ?? string.Empty;

            var decomposto = valor.Normalize(NormalizationForm.FormD);
            var texto = new StringBuilder(decomposto.Length);

            foreach (var c in decomposto.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark))
                texto.Append(c);

            return texto.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Drops control characters (other than line breaks and tabs) that legacy databases leave
        /// in free text and that the target's documents refuse.
        /// </summary>
        public static string RemoverCaracteresInvalidos(this string valor)
            => new string((valor ?? string.Empty).Where(c => !char.IsControl(c) || c == '\r' || c == '\n' || c == '\t').ToArray());

        public static byte[] ValidarByte(this byte[] valor) => valor ?? new byte[0];

        public static List<T> ToEmptyList<T>(this IEnumerable<T> valores) => valores?.ToList() ?? new List<T>();

        /// <summary>
        /// A new sequence with the item after the given ones; the given sequence is not changed.
        /// </summary>
        public static IEnumerable<T> Add<T>(this IEnumerable<T> valores, T item) => (valores ?? Enumerable.Empty<T>()).Concat(new[] { item }).ToList();

        #endregion

        #region Documents

        /// <summary>
        /// The CPF's two check digits (modulo 11); a CPF of one repeated digit is invalid.
        /// </summary>
        public static bool ValidarCpf(this string cpf)
        {
            var numeros = cpf.ApenasNumeros();

            if (numeros.Length != 11 || numeros.Distinct().Count() == 1)
                return false;

            return numeros[9] - '0' == DigitoVerificador(numeros.Substring(0, 9), 10)
                   && numeros[10] - '0' == DigitoVerificador(numeros.Substring(0, 10), 11);
        }

        /// <summary>
        /// The CNPJ's two check digits (modulo 11, weights 2 to 9); a CNPJ of one repeated digit is
        /// invalid.
        /// </summary>
        public static bool ValidarCnpj(this string cnpj)
        {
            var numeros = cnpj.ApenasNumeros();

            if (numeros.Length != 14 || numeros.Distinct().Count() == 1)
                return false;

            return numeros[12] - '0' == DigitoVerificadorCnpj(numeros.Substring(0, 12))
                   && numeros[13] - '0' == DigitoVerificadorCnpj(numeros.Substring(0, 13));
        }

        private static int DigitoVerificador(string numeros, int pesoInicial)
        {
            var soma = numeros.Select((c, i) => (c - '0') * (pesoInicial - i)).Sum();
            var resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        private static int DigitoVerificadorCnpj(string numeros)
        {
            var soma = numeros.Reverse().Select((c, i) => (c - '0') * (i % 8 + 2)).Sum();
            var resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        #endregion

        #region Enums

        /// <summary>
        /// The member of that name, whatever the case; a null, empty or unknown name gives the enum's
        /// default.
        /// </summary>
        public static T StringToEnum<T>(this string valor) where T : struct
            => !string.IsNullOrWhiteSpace(valor) && Enum.TryParse(valor.Trim(), true, out T resultado) && Enum.IsDefined(typeof(T), resultado)
                ? resultado
                : default(T);

        /// <summary>
        /// StringToEnum called by its simple name, on the value's text.
        /// </summary>
        public static T StringToEnum<T>(object valor) where T : struct => (valor?.ToString()).StringToEnum<T>();

        /// <summary>
        /// The member of T with the same name as the given member of another enum.
        /// </summary>
        public static T AnotherToEnum<T>(this Enum valor) where T : struct => valor?.ToString().StringToEnum<T>() ?? default(T);

        /// <summary>
        /// The name of the first member declared with the value: where a source spells a member
        /// another way (an alias declared after it), the original name is given.
        /// </summary>
        public static string GetNameEnum(this Enum valor) => valor == null ? null : CampoEnum(valor)?.Name ?? valor.ToString();

        /// <summary>
        /// The Description attribute of the first member declared with the value, or its name when
        /// it has none.
        /// </summary>
        public static string GetDescriptionEnum(this Enum valor)
        {
            if (valor == null)
                return null;

            var campo = CampoEnum(valor);
            var descricao = campo?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return descricao?.Description ?? campo?.Name ?? valor.ToString();
        }

        private static System.Reflection.FieldInfo CampoEnum(Enum valor)
            => valor.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                   .FirstOrDefault(campo => Equals(campo.GetValue(null), valor));

        public static int ObterCodigoEnum(this Enum valor) => Convert.ToInt32(valor);

        /// <summary>
        /// The value when it is a member of its enum, the given default when it is not (an unset 0
        /// of an enum that starts at 1, a number the source invented).
        /// </summary>
        public static T ToDefaultEnum<T>(this T valor, T padrao) where T : struct => Enum.IsDefined(typeof(T), valor) ? valor : padrao;

        /// <summary>
        /// The member whose description (or name) is the text, compared without case; the enum's
        /// default when none is.
        /// </summary>
        public static T GetEnumFromDescription<T>(this string descricao) where T : struct
            => Enum.GetValues(typeof(T)).Cast<T>()
                   .Where(valor => string.Equals(((Enum) (object) valor).GetDescriptionEnum(), descricao?.Trim(), StringComparison.OrdinalIgnoreCase))
                   .DefaultIfEmpty(descricao.StringToEnum<T>())
                   .First();

        public static IEnumerable<string> GetAllDescriptionsFromEnum<T>() where T : struct
            => Enum.GetValues(typeof(T)).Cast<Enum>().Select(valor => valor.GetDescriptionEnum()).ToList();

        #endregion
    }
}
