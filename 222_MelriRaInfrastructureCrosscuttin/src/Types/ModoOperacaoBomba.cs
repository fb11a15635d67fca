/*
 * Two-state mode with fixed values 0 and 1; DescricaoAttribute supplies the display text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Types
{
    public enum ModoOperacaoBomba
    {
        [DescricaoAttribute("Bloqueada")]
        Bloqueada = 0,
        [DescricaoAttribute("Liberada")]
        Liberada = 1
    }
}
