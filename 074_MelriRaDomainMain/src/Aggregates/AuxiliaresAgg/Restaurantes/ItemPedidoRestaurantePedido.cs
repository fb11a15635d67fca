/*
 * Holds the order-number variant of a restaurant order item, which ItemPedidoRestauranteFactory
 * builds when it has a non-empty order number. NumeroPedido can be read publicly but set only
 * within this class or its subclasses.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Exception;
using MelriRa.Infrastructure.Crosscutting.Language.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    [ObjectTypeName("ItemPedidoRestaurantePedido")]
    public partial class ItemPedidoRestaurantePedido : ItemPedidoRestauranteBase
    {
        /// <summary>
        /// Número do pedido gerado no controle de pedidos do restaurante 
        /// </summary>
        private string _numeroPedido;

        public virtual string NumeroPedido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _numeroPedido; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _numeroPedido = value; }
        }

        /// <summary>
        /// Leaves _numeroPedido null until the protected setter assigns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemPedidoRestaurantePedido()
        {
        }
    }
}
