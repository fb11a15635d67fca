using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Enum;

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
        /// tamanho characters from inicio, so a text is cut to a field's maximum length; a range
        /// beyond the end of the text is cut short ("Centro" cut to 60 stays "Centro").
        /// </summary>
        public static string CopiarTexto(this string texto, int inicio, int tamanho, bool ajustarAoTexto = false)
        {
            if (texto == null)
                return null;

            inicio = Math.Min(Math.Max(inicio, 0), texto.Length);
            tamanho = Math.Min(Math.Max(tamanho, 0), texto.Length - inicio);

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

        /// <summary>
        /// The first (Esquerda) or the last (Direita) tamanho characters; the whole text when it is
        /// shorter.
        /// </summary>
        public static string CopiarTexto(this string texto, Sentido sentido, int tamanho)
        {
            if (texto == null || texto.Length <= tamanho)
                return texto;

            return sentido == Sentido.Direita ? texto.Substring(texto.Length - tamanho) : texto.Substring(0, tamanho);
        }

        /// <summary>
        /// The text between the first inicio and the next fim after it; empty when either is
        /// missing.
        /// </summary>
        public static string CopiarTexto(this string texto, string inicio, string fim)
        {
            var posicaoInicio = texto?.IndexOf(inicio, StringComparison.Ordinal) ?? -1;
            if (posicaoInicio < 0)
                return string.Empty;

            posicaoInicio += inicio.Length;
            var posicaoFim = texto.IndexOf(fim, posicaoInicio, StringComparison.Ordinal);
            return posicaoFim < 0 ? string.Empty : texto.Substring(posicaoInicio, posicaoFim - posicaoInicio);
        }

        public static bool IsNullOrEmpty(this string texto) => string.IsNullOrEmpty(texto);

        /// <summary>
        /// The digits of the text, in order.
        /// </summary>
        public static string ApenasNumeros(this string texto)
        {
            return texto == null ? string.Empty : new string(texto.Where(char.IsDigit).ToArray());
        }

        public static bool ContemAlgumaLetra(this string texto) => texto != null && texto.Any(char.IsLetter);

        /// <summary>
        /// The text without spaces at its ends and with each run of spaces inside made one.
        /// </summary>
        public static string LimparEspacos(this string texto)
        {
            return texto == null ? null : Regex.Replace(texto.Trim(), @"\s+", " ");
        }

        /// <summary>
        /// The whole number in the text; a text with marks between its digits (such as 5,899) counts
        /// its digits (5899); zero when it holds none.
        /// </summary>
        public static int ToInt(this string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
                return 0;

            if (int.TryParse(texto.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var numero))
                return numero;

            var digitos = ApenasNumeros(texto);
            if (!int.TryParse(digitos, NumberStyles.None, CultureInfo.InvariantCulture, out numero))
                return 0;

            return texto.TrimStart().StartsWith("-") ? -numero : numero;
        }

        /// <summary>
        /// The digits of the text as a number whose last casasDecimais digits are decimals, as
        /// devices send amounts: "0001234567" with 2 places is 12345.67. A leading minus sign is
        /// kept; zero when there are no digits.
        /// </summary>
        public static decimal FormatarParaDecimal(this string texto, int casasDecimais)
        {
            var digitos = ApenasNumeros(texto);
            if (digitos.Length == 0)
                return decimal.Zero;

            var valor = decimal.Parse(digitos, NumberStyles.None, CultureInfo.InvariantCulture);
            for (var i = 0; i < casasDecimais; i++)
                valor /= 10;

            return texto.TrimStart().StartsWith("-") ? -valor : valor;
        }

        /// <summary>
        /// The text filled with caractere up to tamanho characters, on the left (Esquerda) or on the
        /// right (Direita); a longer text stays as it is.
        /// </summary>
        public static string PreencherComCaractere(this string texto, Direcao direcao, int tamanho, char caractere = ' ')
        {
            texto = texto ?? string.Empty;
            return direcao == Direcao.Esquerda ? texto.PadLeft(tamanho, caractere) : texto.PadRight(tamanho, caractere);
        }

        public static string PreencherComCaractereEsquerda(this string texto, int tamanho, char caractere)
        {
            return PreencherComCaractere(texto, Direcao.Esquerda, tamanho, caractere);
        }

        /// <summary>
        /// The text with every blank taken out: "(11) 3333 4444" gives "(11)33334444"; null stays null.
        /// </summary>
        public static string LimparTodosOsEspacos(this string texto)
        {
            return texto == null ? null : Regex.Replace(texto, @"\s+", string.Empty);
        }

        /// <summary>
        /// Null for blank text, so blank and missing read the same; other text as it is.
        /// </summary>
        public static string IsEmptyUseNull(this string texto)
        {
            return string.IsNullOrWhiteSpace(texto) ? null : texto;
        }

        /// <summary>
        /// Only the letters and digits of the text: "12.345.678/0001-90" gives "12345678000190";
        /// null gives an empty text.
        /// </summary>
        public static string RemoveCaracteresAlfanumerico(this string texto)
        {
            return texto == null ? string.Empty : new string(texto.Where(char.IsLetterOrDigit).ToArray());
        }

        /// <summary>
        /// The text without the characters an electronic invoice field refuses: the XML markup
        /// characters (&lt; &gt; &amp; quotes) and control characters; null gives an empty text.
        /// </summary>
        public static string RemoverCaracteresEspeciaisParaNfe(this string texto)
        {
            return texto == null ? string.Empty : new string(texto.Where(c => !char.IsControl(c) && "<>&\"'".IndexOf(c) < 0).ToArray());
        }

        /// <summary>
        /// The text without the characters a service invoice field refuses: those an electronic
        /// invoice refuses and the field separators of the municipal files (| ; and ~).
        /// </summary>
        public static string RemoverCaracteresEspeciaisParaNFSe(this string texto)
        {
            return new string(RemoverCaracteresEspeciaisParaNfe(texto).Where(c => "|;~".IndexOf(c) < 0).ToArray());
        }

        /// <summary>
        /// The 44-digit access key inside the text ("NFe3519...", "[chNFe:3519...]"); when it holds
        /// no such run, its digits. Null gives an empty text.
        /// </summary>
        public static string ExtrairChaveDfe(this string texto)
        {
            if (texto == null)
                return string.Empty;

            var chave = Regex.Match(texto, @"\d{44}");
            return chave.Success ? chave.Value : ApenasNumeros(texto);
        }

        /// <summary>
        /// The whole number in the text, from its digits when it holds marks between them; zero when
        /// it holds none.
        /// </summary>
        public static long ToLong(this string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
                return 0;

            if (long.TryParse(texto.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var numero))
                return numero;

            long.TryParse(ApenasNumeros(texto), NumberStyles.None, CultureInfo.InvariantCulture, out numero);
            return numero;
        }

        /// <summary>
        /// The text without dots, slashes and hyphens: "123.456.789-00" gives "12345678900".
        /// </summary>
        public static string RemoverPontoBarraHifen(this string texto)
        {
            return texto?.Replace(".", string.Empty).Replace("/", string.Empty).Replace("-", string.Empty);
        }

        public static bool VerificarBase64Valida(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto) || texto.Trim().Length % 4 != 0)
                return false;

            try
            {
                Convert.FromBase64String(texto.Trim());
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static string DecodificarBase64ParaString(string texto)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(texto.Trim()));
        }

        /// <summary>
        /// The text compressed with GZip and written in Base64, as the distribution web services
        /// take documents.
        /// </summary>
        public static string CodificarStringParaBase64CompactoGzip(this string texto)
        {
            using (var saida = new MemoryStream())
            {
                using (var gzip = new GZipStream(saida, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(texto);
                    gzip.Write(bytes, 0, bytes.Length);
                }

                return Convert.ToBase64String(saida.ToArray());
            }
        }

        /// <summary>
        /// The text of a document that the distribution web services send compressed with GZip
        /// and written in Base64.
        /// </summary>
        public static string DecodificarBase64CompactoGzipParaString(this string texto)
        {
            using (var entrada = new MemoryStream(Convert.FromBase64String(texto)))
            using (var gzip = new GZipStream(entrada, CompressionMode.Decompress))
            using (var leitor = new StreamReader(gzip, Encoding.UTF8))
            {
                return leitor.ReadToEnd();
            }
        }

        /// <summary>
        /// The characters of the text as hexadecimal pairs, lower case: "AB" gives "4142".
        /// </summary>
        public static string ToHexa(this string texto)
        {
            return string.Concat(Encoding.UTF8.GetBytes(texto).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// The lines joined, one after the other, each on a line of its own.
        /// </summary>
        public static string LinhasParaTexto(this string[] linhas)
        {
            return linhas == null ? string.Empty : string.Join(Environment.NewLine, linhas);
        }

        public static string ToStringEmptyWhenNull(this string texto) => texto ?? string.Empty;

        public static string PreencherComCaractereDireita(this string texto, int tamanho, char caractere)
        {
            return PreencherComCaractere(texto, Direcao.Direita, tamanho, caractere);
        }

        /// <summary>
        /// The last tamanho characters of the text; the whole text when it is shorter.
        /// </summary>
        public static string CopiarTextoDaDireitaParaEsquerda(string texto, int tamanho)
        {
            return CopiarTexto(texto, Sentido.Direita, tamanho);
        }

        /// <summary>
        /// The text cut into pieces of tamanho characters, the last one shorter: 350 characters
        /// in pieces of 160 give 160, 160 and 30.
        /// </summary>
        public static IEnumerable<string> SplitInParts(this string texto, int tamanho)
        {
            for (var inicio = 0; inicio < (texto ?? string.Empty).Length; inicio += tamanho)
                yield return texto.Substring(inicio, Math.Min(tamanho, texto.Length - inicio));
        }

        /// <summary>
        /// The value of enum T whose Descricao is the text; T's default when none is.
        /// </summary>
        public static T RetornarValorPelaDescription<T>(this string texto) where T : struct
        {
            return System.Enum.GetValues(typeof(T)).Cast<T>()
                .FirstOrDefault(valor => HelperEnum.RetornarDescricao((System.Enum)(object)valor) == texto);
        }

        public static bool IsEmpty(this string texto) => string.IsNullOrEmpty(texto);

        /// <summary>
        /// The tamanho characters that follow the first inicio in the text (fewer at its end);
        /// empty when inicio is missing.
        /// </summary>
        public static string CopiarTexto(this string texto, string inicio, int tamanho)
        {
            var posicao = texto?.IndexOf(inicio, StringComparison.Ordinal) ?? -1;
            if (posicao < 0)
                return string.Empty;

            posicao += inicio.Length;
            return texto.Substring(posicao, Math.Min(tamanho, texto.Length - posicao));
        }
    

        /// <summary>
        /// The text made exactly tamanho characters long: trimmed first when asked, filled with
        /// caracterPreencher on the right (preencherADireita) or on the left, and cut to its first
        /// tamanho characters when longer. Null counts as empty.
        /// </summary>
        public static string Formatar(string valor, int tamanho, bool preencherADireita = true, bool trim = false, char caracterPreencher = ' ')
        {
            var texto = valor ?? string.Empty;
            if (trim)
                texto = texto.Trim();

            texto = preencherADireita ? texto.PadRight(tamanho, caracterPreencher) : texto.PadLeft(tamanho, caracterPreencher);
            return texto.Substring(0, tamanho);
        }

        /// <summary>
        /// The text without control characters (tabs, line breaks and other characters that do not
        /// print); null stays null.
        /// </summary>
        public static string RemoverCaracteresNaoImprimiveis(this string texto)
        {
            return texto == null ? null : new string(texto.Where(c => !char.IsControl(c)).ToArray());
        }

        /// <summary>
        /// Whether the text is one of the codes given; each argument may hold several codes joined
        /// by hyphens, so "55".StringIn("01-1B-04-55") is true and "5".StringIn("55") false.
        /// </summary>
        public static bool StringIn(this string texto, params string[] codigos)
        {
            return texto != null && codigos.SelectMany(codigo => (codigo ?? string.Empty).Split('-')).Contains(texto);
        }

        /// <summary>
        /// The text as a fixed-width field: spaces joined and line breaks dropped; without the marks
        /// . / ( ) º ª , - when removerFormatacao, and without spaces too when
        /// removerFormatacaoComEspacos; in capitals when converterParaMaiusculo; cut to tamanho and
        /// filled with caracterAcrescentar up to tamanho on the side direcao names.
        /// </summary>
        public static string Formatar(this string texto, int tamanho, bool removerFormatacao, bool removerFormatacaoComEspacos, bool converterParaMaiusculo, Direcao direcao, char caracterAcrescentar)
        {
            texto = string.IsNullOrWhiteSpace(texto) ? string.Empty : RemoverQuebraDeLinha(LimparEspacos(texto));
            if (removerFormatacao)
                texto = Regex.Replace(texto, removerFormatacaoComEspacos ? "[./()ºª, -]" : "[./()ºª,-]", string.Empty);
            if (converterParaMaiusculo)
                texto = texto.ToUpper();
            if (texto.Length > tamanho && tamanho > 0)
                texto = texto.Substring(0, tamanho).Trim();
            return PreencherComCaractere(texto, direcao, tamanho, caracterAcrescentar);
        }

        public static bool IsNullOrWhiteSpace(this string texto) => string.IsNullOrWhiteSpace(texto);

        /// <summary>
        /// FormatarParaDecimal of the text from position inicio on.
        /// </summary>
        public static decimal FormatarParaDecimal(this string texto, int casasDecimais, int inicio)
        {
            return FormatarParaDecimal(texto == null || inicio >= texto.Length ? string.Empty : texto.Substring(inicio), casasDecimais);
        }
    
        /// <summary>
        /// The text with its first letter in upper case ("janeiro" gives "Janeiro"); empty or null
        /// as it came.
        /// </summary>
        public static string PrimeiraLetraMaiuscula(this string texto) =>
            string.IsNullOrEmpty(texto) ? texto : char.ToUpper(texto[0], new CultureInfo("pt-BR")) + texto.Substring(1);

        /// <summary>
        /// The lines joined one per line with a blank line between them; empty for none.
        /// </summary>
        public static string LinhasParaTextoComEspacamento(this string[] linhas) =>
            linhas == null ? string.Empty : string.Join(Environment.NewLine + Environment.NewLine, linhas);
}
}
