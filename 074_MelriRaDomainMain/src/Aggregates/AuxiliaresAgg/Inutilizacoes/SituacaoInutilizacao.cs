/*
 * Outcome states of an Inutilizacao, valued 1 to 3 with display texts; the default of 0 names no
 * state.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes
{
    public enum SituacaoInutilizacao
    {
        [DescricaoAttribute("Aguardando")]
        Aguardando = 1,

        [DescricaoAttribute("Efetivada")]
        Efetivada = 2,

        [DescricaoAttribute("Rejeitada")]
        Rejeitada = 3
    }
}
