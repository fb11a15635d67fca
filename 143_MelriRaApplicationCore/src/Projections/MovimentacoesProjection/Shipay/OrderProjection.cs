/*
 * Builds a Shipay order for a digital-wallet payment of a given amount on behalf of a person.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Shipay
{
    public static class OrderProjection
    {
        /// <summary>
        /// pessoa must be non-null, because pessoa.Id is read even though BuyerProjection tolerates
        /// null. A PessoaDtoNull instance yields an order with a null buyer.
        /// </summary>
        public static Order Morfar(this PessoaDto pessoa, decimal valor, string wallet)
        {
            var orderItems = ObterOrderItems(valor);

            return Order.Criar().Combuyer(BuyerProjection.Morfar(pessoa))
                .Comitems(orderItems)
                .Comorder_ref(pessoa.Id)
                .Comtotal(valor)
                .Comwallet(wallet);
        }

        /// <summary>
        /// Always returns one item with quantity 1 priced at the full amount, so the item sum
        /// equals the order total.
        /// </summary>
        private static List<OrderItem> ObterOrderItems(decimal valor)
        {
            return new List<OrderItem>()
            {
                OrderItem.Criar()
                .Comitem_title("Pagamento em Carteira Digital")
                .Comquantity(1)
                .Comunit_price(valor)
            };
        }
    }
}
