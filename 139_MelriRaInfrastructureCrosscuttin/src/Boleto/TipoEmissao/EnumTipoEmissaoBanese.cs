/*
 * Banese issuing with only ClienteEmite, at 2, so no member is 0 or 1.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoBanese
    {
        [Descricao("Cliente emite")]
        ClienteEmite = 2
    }
}
