/*
 * Turns an iFood order's items into item DTOs, pairing each item with at most one benefit that
 * supplies its discount. The item's options are projected into SubItens through their own
 * collection projection.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    public static class PedidoIfoodItemProjection
    {
        public static IEnumerable<PedidoIfoodItemDto> ProjectedAsCollectionDto(this IEnumerable<Item> itens, IEnumerable<Benefit> benefits)
        {
            // The match compares the string targetId with the item's index as text. For an item
            // with index 2, the first benefit with IsTargetItem and targetId "2" is used, and
            // later ones for the same item are ignored. The list is built eagerly, and
            // FirstOrDefault runs on benefits for every item, so benefits must not be null when
            // items exist.
            return itens.ToListEmptyWhenNull().Select(item => item.ProjectedAsDto(benefits.FirstOrDefault(x => x.IsTargetItem && x.targetId.Equals(item.index.ToString())))).ToList();
        }

        public static PedidoIfoodItemDto ProjectedAsDto(this Item item, Benefit bennefit)
        {
            PedidoIfoodItemDto ifoodItem = new PedidoIfoodItemDto();

            ifoodItem.Descricao = item.name.ToStringEmptyWhenNull();
            ifoodItem.Total = item.totalPrice;
            ifoodItem.Observacoes = item.observations.ToStringEmptyWhenNull();
            ifoodItem.Preco = item.unitPrice;
            ifoodItem.Quantidade = item.quantity;
            ifoodItem.ItemReferencia = item.externalCode;
            ifoodItem.TotalAdicionais = item.optionsPrice;
            ifoodItem.SubItens = item.options.ProjectedAsCollectionDto();
            // With no matching benefit the discount is zero.
            ifoodItem.Desconto = bennefit?.value ?? 0m;
            ifoodItem.Ean = item.ean.ToStringEmptyWhenNull();
            ifoodItem.Unidade = item.unit.ToStringEmptyWhenNull();
            return ifoodItem;
        }
    }
}
