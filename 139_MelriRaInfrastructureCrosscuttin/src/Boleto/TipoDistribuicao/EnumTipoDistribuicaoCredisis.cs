/*
 * Credisis distribution: bank distributes at 1 and cedente distributes at 2, each with a
 * Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoCredisis
    {
        [Descricao("Banco distribui")]
        BancoDistribui = 1,
        [Descricao("Cedente distribui")]
        CedenteDistribui = 2
    }
}
