/*
 * Taxation for PAF output, where each member's label is the one-letter code I, N, F, T or S.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TributacaoParaPaf
    {
        [Description("I")]
        Isento = 0,
        [Description("N")]
        NaoTributado = 1,
        [Description("F")]
        SubstituicaoTributaria = 2,
        [Description("T")]
        TributadoPeloIcms = 3,
        [Description("S")]
        TributadoPeloIssqn = 4,
    }
}
