/*
 * Caixa SIGCB distribution starts at 1, unlike the SICOB list, which starts at 0.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoCaixaSigcb
    {
        [Descricao("Banco distribui")]
        BancoDistribui = 1,
        [Descricao("Cliente distribui")]
        ClienteDistribui = 2
    }
}
