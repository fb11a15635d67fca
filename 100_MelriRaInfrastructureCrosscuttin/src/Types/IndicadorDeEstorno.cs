/*
 * Codes a payment reversal as S, N or P. OcorreuEstorno is 0, so a default value means a reversal
 * occurred.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum IndicadorDeEstorno
    {
        [Descricao("S")]
        OcorreuEstorno = 0,
        [Descricao("N")]
        NaoOcorreuEstorno = 1,
        [Descricao("P")]
        Parcial = 2,
    }
}
