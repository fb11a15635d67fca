/*
 * Builds chainable query filters for internal physical-stock movements. Each standalone method
 * returns a filter for one criterion. Each extension overload ANDs that filter onto an existing
 * specification, so a query can start from PorId or any standalone method and add further criteria
 * in any order. The reference filters return a TrueSpecification for a null or empty argument,
 * which leaves the chain unrestricted. Period filtering compares ObjectIds instead of reading a
 * date property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public static class EstoqueFisicoMovimentacaoInternaSpecification
    {
        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorId(IEnumerable<ObjectId> ids)
        {
            // Matches movements whose Id appears in ids; an empty sequence matches nothing.
            return new DirectSpecification<EstoqueFisicoMovimentacaoInterna>(x => ids.Contains(x.Id));
        }

        /// <summary>
        /// Combines the incoming specification with the standalone period filter below, so both
        /// must hold.
        /// </summary>
        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorPeriodo(this ISpecification<EstoqueFisicoMovimentacaoInterna> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<EstoqueFisicoMovimentacaoInterna>(specification, EstoqueFisicoMovimentacaoInternaSpecification.PorPeriodo(dataInicial, dataFinal));
        }

        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // GenerateNewId with a DateTime builds an id whose leading timestamp is that time.
            // Comparing ids therefore compares those timestamps. Because .Date drops the time of
            // day, a start of 14:30 becomes midnight of the same day.
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            // The end bound is taken from dataFinal after ToFinalDia, not from dataFinal as given.
            var idFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());
            // Both bounds are inclusive. The filter goes by the time encoded in each Id, not by
            // any date field on the movement.
            return new DirectSpecification<EstoqueFisicoMovimentacaoInterna>(x => x.Id >= idInicial && x.Id <= idFinal);
        }

        /// <summary>
        /// Especificação de busca para Referencia de um produto
        /// </summary>
        /// <param name="specification"></param>
        /// <param name="produtoReferencia"></param>
        /// <returns></returns>
        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorProdutoReferencia(this ISpecification<EstoqueFisicoMovimentacaoInterna> specification, string produtoReferencia)
        {
            return new AndSpecification<EstoqueFisicoMovimentacaoInterna>(specification, EstoqueFisicoMovimentacaoInternaSpecification.PorProdutoReferencia(produtoReferencia));
        }

        /// <summary>
        /// Especificação de busca para Referencia de um produto
        /// </summary>
        /// <param name="produtoReferencia"></param>
        /// <returns></returns>
        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorProdutoReferencia(string produtoReferencia)
        {
            // With no reference given, the chained call adds a filter that narrows nothing.
            if (string.IsNullOrEmpty(produtoReferencia))
                return new TrueSpecification<EstoqueFisicoMovimentacaoInterna>();

            // A movement matches when at least one of its items has the parsed product reference.
            // TryParseReferencia is written inside the lambda rather than computed once
            // beforehand.
            return new DirectSpecification<EstoqueFisicoMovimentacaoInterna>(x => x.Itens.Any(i => i.ProdutoReferencia.Equals(produtoReferencia.TryParseReferencia())));
        }

        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorEstoqueFisicoOrigemReferencia(this ISpecification<EstoqueFisicoMovimentacaoInterna> specification, string estoqueFisicoReferencia)
        {
            return new AndSpecification<EstoqueFisicoMovimentacaoInterna>(specification, EstoqueFisicoMovimentacaoInternaSpecification.PorEstoqueFisicoOrigemReferencia(estoqueFisicoReferencia));
        }

        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorEstoqueFisicoDestinoReferencia(this ISpecification<EstoqueFisicoMovimentacaoInterna> specification, string estoqueFisicoReferencia)
        {
            return new AndSpecification<EstoqueFisicoMovimentacaoInterna>(specification, EstoqueFisicoMovimentacaoInternaSpecification.PorEstoqueFisicoDestinoReferencia(estoqueFisicoReferencia));
        }

        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorEstoqueFisicoDestinoReferencia(string estoqueFisicoReferencia)
        {
            if (string.IsNullOrEmpty(estoqueFisicoReferencia))
                return new TrueSpecification<EstoqueFisicoMovimentacaoInterna>();
            
            // Compares the movement's destination reference with the parsed argument by calling
            // Equals on the stored value.
            return new DirectSpecification<EstoqueFisicoMovimentacaoInterna>(x => x.EstoqueFisicoDestinoReferencia.Equals(estoqueFisicoReferencia.TryParseReferencia()));
        }

        public static ISpecification<EstoqueFisicoMovimentacaoInterna> PorEstoqueFisicoOrigemReferencia(string estoqueFisicoReferencia)
        {
            if (string.IsNullOrEmpty(estoqueFisicoReferencia))
                return new TrueSpecification<EstoqueFisicoMovimentacaoInterna>();

            // The same comparison as the destination filter, applied to the origin reference
            // instead.
            return new DirectSpecification<EstoqueFisicoMovimentacaoInterna>(x => x.EstoqueFisicoOrigemReferencia.Equals(estoqueFisicoReferencia.TryParseReferencia()));
        }
    }
}
