/*
 * Decides whether a service-output end number is written at all: it is suppressed for four listed
 * company municipalities and for electronic documents.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    public static class HelperNumeroFinalSaidaServico
    {
        public const int Fortaleza = 2304400;
        public const int SaoLuis = 2111300;
        public const int Teresina = 2211001;
        public const int Maceio = 2704302;

        public static string ObterNumeroFinal(this string numeroFinal, bool notaFiscalEletronica, int municipioEmpresa)
        {
            // Returns null instead of the number when either condition holds. Otherwise the input,
            // null included, is passed through unchanged.
            return (municipioEmpresa == Fortaleza || municipioEmpresa == Maceio || municipioEmpresa == SaoLuis || municipioEmpresa == Teresina || notaFiscalEletronica) ? null : numeroFinal;
        }
    }
}
