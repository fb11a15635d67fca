/*
 * Codes a reversal as S at 0, N at 1 or partial P at 2.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeEstorno
    {
        [Description("S")]
        OcorreuEstorno = 0,
        [Description("N")]
        NaoOcorreuEstorno = 1,
        [Description("P")]
        Parcial = 2
    }
}
