/*
 * Maps a yes/no cancellation flag to S or N, with Nao as the zero default.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum IndicadorDeCancelamento
    {
        [Descricao("N")]
        Nao = 0,
        [Descricao("S")]
        Sim = 1,
    }
}
