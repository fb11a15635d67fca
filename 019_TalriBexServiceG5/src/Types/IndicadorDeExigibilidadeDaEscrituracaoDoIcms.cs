/*
 * Codes whether ICMS bookkeeping is required and under which regime, with 0 to 2, or 9 when it is
 * not required.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeExigibilidadeDaEscrituracaoDoIcms
    {
        SimComRegimeSimplificadoDeEscrituracaoDoImposto = 0,
        SimComRegimeIntermediarioDeEscrituracaoEApuracaoNormalDoImposto = 1,
        SimComRegimeIntegralDeEscrituracaoEApuracaoNormalDoImposto = 2,
        NaoObrigadoAEscriturar = 9
    }
}
