/*
 * Banrisul issuing: bank issues at 1 and client issues at 2, each with a Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoBanrisul
    {
        [Descricao("Banco emite.")]
        BancoEmite = 1,
        [Descricao("Cliente emite.")]
        ClienteEmite = 2
    }
}
