/*
 * Three states of a correction letter, numbered from 1 so the enum default of 0 matches no named
 * state, each carrying a display text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public enum SituacaoCartaCorrecao
    {
        [DescricaoAttribute("Aguardando")]
        Aguardando = 1,

        [DescricaoAttribute("Efetivada")]
        Efetivada = 2,

        [DescricaoAttribute("Rejeitada")]
        Rejeitada = 3
    }
}
