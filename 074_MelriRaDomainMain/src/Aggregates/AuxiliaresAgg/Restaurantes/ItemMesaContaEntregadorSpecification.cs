/*
 * Narrows ItemMesaContaEntregador queries by ANDing extra predicates onto an incoming
 * specification. Each extension method returns a new combined specification, so calls can be
 * chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public static class ItemMesaContaEntregadorSpecification
    {
        /// <summary>
        /// A null or empty reference adds no condition and returns the same specification instance.
        /// Otherwise ObjectId.Parse sits inside the predicate, so it runs when the predicate is
        /// evaluated rather than here.
        /// </summary>
        public static ISpecification<ItemMesaContaEntregador> PorEmpresa(this ISpecification<ItemMesaContaEntregador> specification, string empresaReferencia)
        {
            if (!string.IsNullOrEmpty(empresaReferencia))
            {
                ISpecification<ItemMesaContaEntregador> spec = new AndSpecification<ItemMesaContaEntregador>(specification, new DirectSpecification<ItemMesaContaEntregador>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(empresaReferencia))));
                return spec;
            }
            return specification;
        }

        public static ISpecification<ItemMesaContaEntregador> PorNumeroMesaContaPedirMenu(this ISpecification<ItemMesaContaEntregador> specification, IEnumerable<long> numerosMesaContaPedirMenu )
        {            
            return new AndSpecification<ItemMesaContaEntregador>(specification, PorNumeroMesaContaPedirMenu(numerosMesaContaPedirMenu));
        }

        /// <summary>
        /// Matches items whose number is in the given set, and an empty set matches nothing. The
        /// sequence is captured, not copied, and is enumerated by Contains each time the predicate
        /// is evaluated.
        /// </summary>
        public static ISpecification<ItemMesaContaEntregador> PorNumeroMesaContaPedirMenu(IEnumerable<long> numerosMesaContaPedirMenu)
        {            
            return new DirectSpecification<ItemMesaContaEntregador>(x => numerosMesaContaPedirMenu.Contains(x.NumeroMesaContaPedirMenu));
        }
    }
}
