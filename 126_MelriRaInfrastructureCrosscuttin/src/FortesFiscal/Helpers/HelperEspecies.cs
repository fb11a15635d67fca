/*
 * Turns fiscal document data into the short text codes written to an export. ObterEspecieIss
 * handles service documents: an electronic document always gets "50"; otherwise the municipio
 * argument is matched against the constants below, and a per-city routine reads the modelo and
 * serie text case-insensitively. Both strings pass through ToStringEmptyWhenNull before these
 * routines call ToLower on them. The two ObterEspecie overloads map a TipoMovimentacao, or a raw
 * modelo code, to a species abbreviation. An unknown municipio or modelo gives string.Empty. The
 * only shared state is the constants.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    public static class HelperEspecies
    {
        public const int Fortaleza = 2304400;
        public const int Maceio = 2704302;
        public const int Teresina = 2211001;
        public const int SaoLuis = 2111300;
        public const int Iguatu = 2305506;
        public const int Sobral = 2312908;
        public const int SantaQuiteria = 2312205;
        public const int Varjota = 2313955;
        public const int Caucaia = 2303709;
        public const int Imperatriz = 2105302;
        public const int Salvador = 2927408;
        public const int SaoPaulo = 3550308;
        public const int BeloHorizonte = 3106200;
        public const int Corumba = 5003207;
        public const int Belem = 2501906;
        public const int Mossoro = 2408003;
        public const int Brasilia = 5300108;

        /// <summary>
        /// Order matters: the avulsa test on modelo comes first, so modelo "Nota Avulsa" with serie
        /// "A" gives "1", not "2". Anything that matches no rule gives "7".
        /// </summary>
        private static string ObterCodigoFortaleza(string modelo, string serie)
        {
            if (modelo.ToLower().Contains("avulsa"))
                return "1";
            else if (serie.ToLower().Equals("a"))
                return "2";
            else if (serie.ToLower().Equals("b"))
                return "3";
            else if (modelo.ToLower().Contains("serviço"))
                return "4";
            return "7";
        }

        private static string ObterCodigoMaceio(string modelo)
        {
            if (!modelo.ToLower().Contains("avulsa"))
                return "1";
            else
                return "3";
        }

        /// <summary>
        /// Serie "A" gives "1", and "A-1" or any serie containing "1" (for example "B1") gives "2".
        /// Serie "U", or "unica" after RemoverAcentos (so "Única" too), gives "3". Any non-avulsa
        /// modelo also gives "3", so only an avulsa modelo with some other serie reaches "4".
        /// </summary>
        private static string ObterCodigoTeresina(string modelo, string serie)
        {
            if (serie.ToLower().Equals("a"))
                return "1";
            else if (serie.ToLower().Equals("a-1") || serie.Contains("1"))
                return "2";
            else if (serie.ToLower().Equals("u") || serie.RemoverAcentos().ToLower().Equals("unica"))
                return "3";
            else if (!modelo.ToLower().Contains("avulsa"))
                return "3";
            return "4";
        }

        /// <summary>
        /// Exact single-letter serie match. A serie not in the list falls back to "1", the same
        /// code as "u".
        /// </summary>
        private static string ObterCodigoSaoLuis(string serie)
        {
            if (serie.ToLower().Equals("u"))
                return "1";
            else if (serie.ToLower().Equals("e"))
                return "2";
            else if (serie.ToLower().Equals("h"))
                return "3";
            else if (serie.ToLower().Equals("p"))
                return "4";
            else if (serie.ToLower().Equals("g"))
                return "5";
            else if (serie.ToLower().Equals("v"))
                return "6";
            return "1";
        }

        private static string ObterCodigoIguatu(string modelo)
        {
            if (!modelo.ToLower().Contains("avulsa"))
                return "1";
            else
                return "2";
        }

        /// <summary>
        /// Also used for SantaQuiteria, Varjota and Mossoro through the shared switch cases in
        /// ObterEspecieIss.
        /// </summary>
        private static string ObterCodigoSobral(string modelo)
        {
            if (!modelo.ToLower().Contains("avulsa"))
                return "1";
            else
                return "2";
        }

        /// <summary>
        /// Serie is tested before modelo, so serie "B" gives "3" whatever the modelo. Because the
        /// serviço test comes before the avulsa test, modelo "serviço avulsa" gives "2"; only an
        /// avulsa modelo without "serviço" gives "4".
        /// </summary>
        private static string ObterCodigoCaucaia(string modelo, string serie)
        {
            if (serie.ToLower().Equals("a"))
                return "1";
            else if (serie.ToLower().Equals("b"))
                return "3";
            else if (modelo.ToLower().Contains("serviço"))
                return "2";
            else if (!modelo.ToLower().Contains("avulsa"))
                return "2";
            else
                return "4";
        }

        /// <summary>
        /// Whole-string comparisons, so serie "Fatura 1" does not match "fatura" and falls back to
        /// "1".
        /// </summary>
        private static string ObterCodigoImperatriz(string serie)
        {
            if (serie.ToLower().Equals("a"))
                return "1";
            if (serie.ToLower().Equals("b"))
                return "2";
            if (serie.ToLower().Equals("c"))
                return "3";
            if (serie.ToLower().Equals("d"))
                return "4";
            if (serie.ToLower().Equals("e"))
                return "5";
            if (serie.ToLower().Equals("fatura"))
                return "6";
            if (serie.ToLower().Equals("ingresso"))
                return "7";
            if (serie.ToLower().Equals("avulsa"))
                return "8";

            return "1";
        }

        private static string ObterCodigoSalvador(string serie)
        {
            if (serie.ToLower().Equals("a"))
                return "1";
            if (serie.ToLower().Equals("b"))
                return "2";
            if (serie.ToLower().Equals("c"))
                return "3";
            if (serie.ToLower().Equals("d"))
                return "4";

            return "1";
        }

        /// <summary>
        /// Substring "simplificad" covers both "simplificado" and "simplificada".
        /// </summary>
        private static string ObterCodigoSaoPaulo(string modelo)
        {
            if (!modelo.ToLower().Contains("simplificad"))
                return "1";
            else
                return "5";
        }

        private static string ObterCodigoBeloHorizonte(string modelo)
        {
            if (!modelo.ToLower().Contains("transporte"))
                return "1";
            else
                return "5";
        }

        /// <summary>
        /// Unlike Fortaleza and Caucaia, the serviço test here uses Equals, so only a modelo that
        /// is exactly "serviço" in lower case matches. A serie of "A" takes priority over both
        /// modelo tests.
        /// </summary>
        private static string ObterCodigoBrasilia(string modelo, string serie)
        {
            if (serie.ToLower().Equals("a"))
                return "2";
            else if (modelo.ToLower().Equals("serviço"))
                return "1";
            else if (modelo.ToLower().Contains("avulsa"))
                return "3";
            return "1";
        }

        /// <summary>
        /// Extension on the modelo string. A null receiver still reaches the switch, because each
        /// case passes modelo through ToStringEmptyWhenNull first.
        /// </summary>
        public static string ObterEspecieIss(this string modelo, string serie, int municipio, bool notaFiscalEletronica)
        {
            // This check runs before the municipio switch, so an electronic document gets "50"
            // even for a city not listed.
            if (notaFiscalEletronica)
                return "50";

            switch (municipio)
            {
                case Fortaleza:
                    return ObterCodigoFortaleza(modelo.ToStringEmptyWhenNull(), serie.ToStringEmptyWhenNull());
                case Maceio:
                    return ObterCodigoMaceio(modelo.ToStringEmptyWhenNull());
                case Teresina:
                    return ObterCodigoTeresina(modelo.ToStringEmptyWhenNull(), serie.ToStringEmptyWhenNull());
                case SaoLuis:
                    return ObterCodigoSaoLuis(serie.ToStringEmptyWhenNull());
                case Iguatu:
                    return ObterCodigoIguatu(modelo.ToStringEmptyWhenNull());
                case Sobral:
                case SantaQuiteria:
                case Varjota:
                case Mossoro:
                    return ObterCodigoSobral(modelo.ToStringEmptyWhenNull());
                case Caucaia:
                    return ObterCodigoCaucaia(modelo.ToStringEmptyWhenNull(), serie.ToStringEmptyWhenNull());
                case Imperatriz:
                    return ObterCodigoImperatriz(serie.ToStringEmptyWhenNull());
                case Salvador:
                    return ObterCodigoSalvador(serie.ToStringEmptyWhenNull());
                case SaoPaulo:
                    return ObterCodigoSaoPaulo(modelo.ToStringEmptyWhenNull());
                case BeloHorizonte:
                    return ObterCodigoBeloHorizonte(modelo.ToStringEmptyWhenNull());
                // These two cities take a fixed code, whatever the modelo or serie.
                case Corumba:
                case Belem:
                    return "1";
                case Brasilia:
                    return ObterCodigoBrasilia(modelo.ToStringEmptyWhenNull(), serie.ToStringEmptyWhenNull());
                // Callers must handle an empty result for any municipio without a case here.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Nfce maps to "NFE", while NfceE maps to "NFCE". Any other movement type falls back to
        /// the modelo-code mapping below, using the optional modelo argument.
        /// </summary>
        public static string ObterEspecie(this TipoMovimentacao tipoMovimentacao, string modelo = null)
        {
            switch (tipoMovimentacao)
            {
                case TipoMovimentacao.Nfe:
                    return "NFE";
                case TipoMovimentacao.Ecf:
                    return "CF";
                case TipoMovimentacao.Nfce:
                    return "NFE";
                case TipoMovimentacao.NfceE:
                    return "NFCE";
                case TipoMovimentacao.CupomFiscalEletronico:
                    return "CFE";
                case TipoMovimentacao.Nfvc:
                    return "NFVC";
                default:
                    return modelo.ToStringEmptyWhenNull().ObterEspecie();
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive on the raw code text. "01" gives "NF1" but
        /// "1" gives string.Empty, and "2d" misses the "2D" case.
        /// </summary>
        public static string ObterEspecie(this string modelo)
        {
            switch (modelo)
            {
                case "24":
                    return "ACT";
                case "14":
                    return "BPA";
                case "16":
                    return "BPF";
                case "15":
                    return "BPNB";
                case "13":
                    return "BPR";
                case "10":
                    return "CA";
                case "2D":
                    return "CF";
                case "59":
                    return "CFE";
                case "8B":
                    return "CTA";
                case "09":
                    return "CTAC";
                case "11":
                    return "CTFC";
                case "08":
                    return "CTRC";
                case "57":
                    return "CTE";
                case "17":
                    return "DT";
                case "25":
                    return "MC";
                case "01":
                    return "NF1";
                case "1B":
                    return "NFA";
                case "55":
                    return "NFE";
                case "06":
                    return "NFCEE";
                case "04":
                    return "NFP";
                case "21":
                    return "NFSC";
                case "07":
                    return "NFST";
                case "22":
                    return "NFSTC";
                case "02":
                    return "NFVC";
                case "20":
                    return "OCC";
                case "18":
                    return "RMD";
                case "65":
                    return "NFCE";
                case "28":
                    return "NFGC";
                case "29":
                    return "NFFA";
                case "62":
                    return "NFCom";
                default:
                    return string.Empty;
            }
        }
    }
}
