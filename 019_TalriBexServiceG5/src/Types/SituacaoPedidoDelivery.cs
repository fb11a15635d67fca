/*
 * Four delivery order states valued 0 to 3, with Pendente as the default; the Descriptions give
 * display text.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoPedidoDelivery
    {
        [Description("Pendente")]
        Pendente,
        [Description("Saiu para entrega")]
        SaiuParaEntrega,
        [Description("Concluído")]
        Concluido,
        [Description("Cancelado")]
        Cancelado
    }
}
