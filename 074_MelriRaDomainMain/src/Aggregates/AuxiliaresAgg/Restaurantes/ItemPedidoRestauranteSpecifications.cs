/*
 * Extension methods that narrow an order-item specification by status, production location, id
 * list or table-account item. Each one wraps the incoming specification and a new lambda-based
 * DirectSpecification in an AndSpecification, so calls chain and every added condition must hold,
 * e.g. spec.NaoEntregue().PorItens(ids). The methods typed on ItemPedidoRestauranteBase apply to
 * both item variants. PosSituacao, PorIdItemMesaConta and one NaoCancelado overload take
 * ItemPedidoRestaurante specifications only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public static class ItemPedidoRestauranteSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ItemPedidoRestauranteBase> NaoEntregue(this ISpecification<ItemPedidoRestauranteBase> specification)
        {
            // Excludes only Entregue, so items in any other status, Cancelado included, still
            // match.
            return new AndSpecification<ItemPedidoRestauranteBase>(specification, new DirectSpecification<ItemPedidoRestauranteBase>(x => x.Situacao != SituacaoItemPedidoRestaurante.Entregue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ItemPedidoRestaurante> NaoCancelado(this ISpecification<ItemPedidoRestaurante> specification)
        {
            // Overload for ItemPedidoRestaurante specifications; it applies the same test as the
            // base-typed version below.
            return new AndSpecification<ItemPedidoRestaurante>(specification, new DirectSpecification<ItemPedidoRestaurante>(x => x.Situacao != SituacaoItemPedidoRestaurante.Cancelado));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ItemPedidoRestauranteBase> NaoCancelado(this ISpecification<ItemPedidoRestauranteBase> specification)
        {
            return new AndSpecification<ItemPedidoRestauranteBase>(specification, new DirectSpecification<ItemPedidoRestauranteBase>(x => x.Situacao != SituacaoItemPedidoRestaurante.Cancelado));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ItemPedidoRestaurante> PosSituacao(this ISpecification<ItemPedidoRestaurante> specification, SituacaoItemPedidoRestaurante situacao)
        {
            // The situacao argument is captured by the lambda, so the filter compares against the
            // value passed at call time.
            return new AndSpecification<ItemPedidoRestaurante>(specification, new DirectSpecification<ItemPedidoRestaurante>(x => x.Situacao == situacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ItemPedidoRestauranteBase> PorAmbienteProducao(this ISpecification<ItemPedidoRestauranteBase> specification, ObjectId ambienteProducaoReferencia)
        {
            // An item matches if the given reference equals either its printer reference or its
            // product printer reference.
            return new AndSpecification<ItemPedidoRestauranteBase>(specification, new DirectSpecification<ItemPedidoRestauranteBase>(x => x.ImpressoraReferencia.Equals(ambienteProducaoReferencia) || x.ImpressoraProdutoReferencia.Equals(ambienteProducaoReferencia)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ItemPedidoRestauranteBase> PorItens(this ISpecification<ItemPedidoRestauranteBase> specification, IEnumerable<ObjectId> ids)
        {
            // The ids sequence is captured and enumerated when the filter is evaluated, so later
            // changes to it show through, and an empty sequence matches no item.
            return new AndSpecification<ItemPedidoRestauranteBase>(specification, new DirectSpecification<ItemPedidoRestauranteBase>(x => ids.Contains(x.Id)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ItemPedidoRestaurante> PorIdItemMesaConta(this ISpecification<ItemPedidoRestaurante> specification, ObjectId ItemMesaContaId)
        {
            // Matches items whose ItemMesaContaReferencia equals the given id; it is offered only
            // for ItemPedidoRestaurante specifications.
            return new AndSpecification<ItemPedidoRestaurante>(specification, new DirectSpecification<ItemPedidoRestaurante>(x => x.ItemMesaContaReferencia.Equals(ItemMesaContaId)));
        }
    }
}
