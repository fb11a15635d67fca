/*
 * Battery level, ordered from high (0) to low (2), each labelled via DescricaoAttribute.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum NivelBateriaSat
    {
        [DescricaoAttribute("ALTO")] Alto = 0,
        [DescricaoAttribute("MEDIO")] Medio = 1,
        [DescricaoAttribute("BAIXO")] Baixo = 2
    }
}
