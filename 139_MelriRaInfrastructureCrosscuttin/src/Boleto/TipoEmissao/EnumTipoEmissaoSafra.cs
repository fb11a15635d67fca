/*
 * Safra issuing: bank issues the boleto at 1 and client at 2, each with a Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoSafra
    {
        [Descricao("Banco emite boleto")]
        BancoEmiteBoleto = 1,
        [Descricao("Cliente emite boleto")]
        ClienteEmiteBoleto = 2
    }
}
