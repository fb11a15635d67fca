/*
 * Banrisul distribution: bank distributes at 1 and client distributes at 2, each with a Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoBanrisul
    {
        [Descricao("Banco distribui.")]
        BancoDistribui = 1,
        [Descricao("Cliente distribui.")]
        ClienteDistribui = 2
    }
}
