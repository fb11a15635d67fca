using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperString
    {
        private static readonly CultureInfo Brasil = new CultureInfo("pt-BR");

        /// <summary>
        /// Line breaks become spaces, so the text fits on one line of a file.
        /// </summary>
        public static string RemoverQuebraDeLinha(this string texto)
        {
            return texto?.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
        }

        /// <summary>
        /// The text without plus signs.
        /// </summary>
        public static string RemoverSinalMais(this string texto)
        {
            return texto?.Replace("+", string.Empty);
        }

        /// <summary>
        /// Letters lose their accents: "Ação" becomes "Acao".
        /// </summary>
        public static string RemoveDiacritics(this string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return texto;

            var semAcentos = texto.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
            return new string(semAcentos.ToArray()).Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Accents are removed and, unless removerCaracteresEspeciais is false, every character that
        /// is still not plain ASCII (such as º and ª) is dropped, for files and devices that accept
        /// ASCII only.
        /// </summary>
        public static string RemoverAcentos(this string texto, bool removerCaracteresEspeciais = true)
        {
            var semAcentos = RemoveDiacritics(texto);
            if (!removerCaracteresEspeciais || string.IsNullOrEmpty(semAcentos))
                return semAcentos;

            return new string(semAcentos.Where(c => c < 128).ToArray());
        }

        /// <summary>
        /// The first tamanho characters; the whole text when it is shorter.
        /// </summary>
        public static string CopiarTexto(this string texto, int tamanho)
        {
            return CopiarTexto(texto, 0, tamanho, true);
        }

        /// <summary>
        /// tamanho characters from inicio. With ajustarAoTexto a range beyond the end of the text
        /// is cut short instead of throwing.
        /// </summary>
        public static string CopiarTexto(this string texto, int inicio, int tamanho, bool ajustarAoTexto = false)
        {
            if (texto == null)
                return null;

            if (ajustarAoTexto)
            {
                inicio = Math.Min(Math.Max(inicio, 0), texto.Length);
                tamanho = Math.Min(Math.Max(tamanho, 0), texto.Length - inicio);
            }

            return texto.Substring(inicio, tamanho);
        }

        /// <summary>
        /// The number in the text from position inicio on, rounded to casasDecimais places; zero
        /// when there is none. A comma marks decimals in the Brazilian way (1.234,5); without a comma
        /// the point is the decimal mark (1234.5).
        /// </summary>
        public static decimal ToDecimal(this string texto, int casasDecimais = 2, int inicio = 0)
        {
            if (string.IsNullOrWhiteSpace(texto) || inicio >= texto.Length)
                return decimal.Zero;

            var numero = texto.Substring(inicio).Trim();
            var cultura = numero.Contains(",") ? Brasil : CultureInfo.InvariantCulture;
            return decimal.TryParse(numero, NumberStyles.Number, cultura, out var valor)
                ? Math.Round(valor, casasDecimais, MidpointRounding.AwayFromZero)
                : decimal.Zero;
        }
    }
}
