/*
 * Safra distribution: bank distributes the boleto at 1 and client at 2, each with a Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoSafra
    {
        [Descricao("Banco distribui boleto")]
        BancoDistribuiBoleto = 1,
        [Descricao("Cliente distribui boleto")]
        ClienteDistribuiBoleto = 2
    }
}
