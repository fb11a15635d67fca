/*
 * Maps an ICMS situation code, whether CST or CSOSN, in one switch to a Tributacao value from the
 * shared enum library.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.Helpers;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Functions
{
    public class ClassificacaoTributaria
    {
        public static Tributacao ClassificarTributacaoPeloCstIcms(int cst)
        {
            // Results by group: 0, 20, 90, 101 and 102 give TributadoIntegralmente. 10, 30, 60,
            // 70, 201, 202, 203 and 500 give the substitution value. 40 and 300 give
            // IcmsCobradoAnteriormente. 41, 50, 51, 103 and 400 give NaoTributado.
            switch (cst)
            {                
                case 0:
                case 90:
                case 101:
                case 102:
                    return Tributacao.TributadoIntegralmente;
                case 201:
                case 10:
                    return Tributacao.TributadoIntegralmenteCobrandoIcmsPorSubstituicaoTributaria;
                case 20:
                    return Tributacao.TributadoIntegralmente;
                case 70:
                    return Tributacao.TributadoIntegralmenteCobrandoIcmsPorSubstituicaoTributaria;                
                case 202:
                case 203:
                case 30:
                    return Tributacao.TributadoIntegralmenteCobrandoIcmsPorSubstituicaoTributaria;
                case 300:
                case 40:
                    return Tributacao.IcmsCobradoAnteriormentePorSubstituicaoTributarioOuPorAntecipacao;                
                case 103:
                case 400:
                case 41:
                case 50:
                case 51:
                    return Tributacao.NaoTributado;
                case 500:
                    return Tributacao.TributadoIntegralmenteCobrandoIcmsPorSubstituicaoTributaria;
                case 60:
                    return Tributacao.TributadoIntegralmenteCobrandoIcmsPorSubstituicaoTributaria;
                // Any other code, such as 900, falls back to TributadoIntegralmente, so unknown
                // codes never throw.
                default:
                    return Tributacao.TributadoIntegralmente;                    
            }
        }
    }
}
