/*
 * Safra charge types: Convencional at 1 and Direta at 2, each with a Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaSafra
    {
        [Descricao("Convencional")]
        Convencional = 1,
        [Descricao("Direta")]
        Direta = 2
    }
}
