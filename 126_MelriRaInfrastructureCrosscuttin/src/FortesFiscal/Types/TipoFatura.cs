/*
 * Invoice payment types, each tagged with a one-letter Descricao: N, V or P.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types
{
    public enum TipoFatura
    {
        [Descricao("N")]
        NaoInformado = 0,

        [Descricao("V")]
        Avista = 1,

        [Descricao("P")]
        Aprazo = 2
    }
}
