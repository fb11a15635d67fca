/*
 * Ailos distribution choices: the cooperative distributes by post at 1, or the member distributes
 * at 2.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoAilos
    {
        [Descricao("Cooperativa Distribui (Correios)")]
        CooperativaDistribui = 1,
        [Descricao("Cooperado Distribui")]
        CooperadoDistribui = 2
    }
}
