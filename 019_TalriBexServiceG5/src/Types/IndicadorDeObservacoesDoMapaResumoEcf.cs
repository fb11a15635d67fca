/*
 * Marks a map entry as without an observation (0) or with one (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeObservacoesDoMapaResumoEcf
    {
        LancamentoSemObservacao = 0,
        LancamentoComObservacao = 1
    }
}
