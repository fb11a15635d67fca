/*
 * Banese distribution with only ClienteDistribui, set to 2; no member has the value 1.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoBanese
    {
        [Descricao("Cliente distribui")]
        ClienteDistribui = 2
    }
}
