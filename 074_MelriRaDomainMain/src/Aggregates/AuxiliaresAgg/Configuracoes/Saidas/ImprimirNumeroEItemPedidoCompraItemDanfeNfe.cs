/*
 * Yes/no setting for printing the purchase-order number and item on each NF-e DANFE item; Boleano
 * keeps the value and label, false by default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirNumeroEItemPedidoCompraItemDanfeNfe : Boleano
    {
        public ImprimirNumeroEItemPedidoCompraItemDanfeNfe(bool valor)
            : base(valor, "Imprimir o número e o item do pedido de compra no item do DANFE da NF-e")
        { }

        public ImprimirNumeroEItemPedidoCompraItemDanfeNfe()
            : this(false)
        { }
    }
}
