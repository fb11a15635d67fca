/*
 * Maps each tax treatment to a one-letter Descricao code: I Isento, N NaoTributado, F
 * SubstituicaoTributaria, T TributadoPeloIcms, S TributadoPeloIssqn.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum TributacaoParaPaf
    {
        [Descricao("I")]
        Isento = 0,
        [Descricao("N")]
        NaoTributado = 1,
        [Descricao("F")]
        SubstituicaoTributaria = 2,
        [Descricao("T")]
        TributadoPeloIcms = 3,
        [Descricao("S")]
        TributadoPeloIssqn = 4
    }
}
