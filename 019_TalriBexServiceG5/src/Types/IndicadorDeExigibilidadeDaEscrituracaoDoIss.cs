/*
 * Follows the ICMS indicator but has no member at 1, so the codes are 0, 2 and 9.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeExigibilidadeDaEscrituracaoDoIss
    {
        SimComRegimeSimplificadoDeEscrituracaoDoImposto = 0,
        SimComRegimeIntegralDeEscrituracaoEApuraçãoDoImposto = 2,
        NaoObrigadoAEscriturar = 9
    }
}
