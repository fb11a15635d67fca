/*
 * Gives each DAV title, PedidoDeVenda or OrdemDeServico, a readable Descricao label, with
 * PedidoDeVenda as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum TituloDoDav
    {
        [Descricao("Pedido de venda")]
        PedidoDeVenda = 0,
        [Descricao("Ordem de serviço")]
        OrdemDeServico = 1,
    }
}
