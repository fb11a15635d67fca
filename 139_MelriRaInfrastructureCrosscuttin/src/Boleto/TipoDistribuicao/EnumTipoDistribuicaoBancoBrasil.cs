/*
 * Banco do Brasil distribution: bank distributes at 1, client distributes at 2, or bank sends
 * e-mail at 3.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoBancoBrasil
    {
        [Descricao("Banco distribui")]
        BancoDistribui = 1,
        [Descricao("Cliente distribui")]
        ClienteDistribui = 2,
        [Descricao("Banco envia e-mail")]
        BancoEnviaEmail = 3,
    }
}
