/*
 * Title for a DAV document: sales order (0) or service order (1).
 */
using System.ComponentModel;


namespace TalriBex.ServiceG5.Types
{
    public enum TituloDoDav
    {
        [Description("Pedido de venda")]
        PedidoDeVenda = 0,
        [Description("Ordem de serviço")]
        OrdemDeServico = 1,
    }
}
