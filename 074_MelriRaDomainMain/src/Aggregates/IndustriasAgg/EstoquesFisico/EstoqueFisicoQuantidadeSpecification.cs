/*
 * Builds query specifications over EstoqueFisicoQuantidade that filter by physical stock
 * reference, by product reference and by having some positive quantity. Single-id forms parse the
 * string with HelperObjectId.TryParseReferencia, and collection forms test membership. The
 * extension forms wrap an existing specification in AndSpecification so that filters chain.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public static class EstoqueFisicoQuantidadeSpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidade> PorEstoqueFisicoReferencia(string id)
        {
            return new DirectSpecification<EstoqueFisicoQuantidade>(
                x => x.EstoqueFisicoReferencia.Equals(Domain.Core.HelperObjectId.TryParseReferencia(id)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidade> PorEstoqueFisicoReferencia(
            IEnumerable<ObjectId> estoquesReferencias)
        {
            // The lambda captures the sequence itself, so a lazily built IEnumerable is enumerated
            // when the predicate is evaluated, not when this method returns.
            return new DirectSpecification<EstoqueFisicoQuantidade>(
                x => estoquesReferencias.Contains(x.EstoqueFisicoReferencia));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidade> PorProdutoReferencia(
            IEnumerable<ObjectId> produtosReferencias)
        {
            return new DirectSpecification<EstoqueFisicoQuantidade>(
                x => produtosReferencias.Contains(x.ProdutoReferencia));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidade> PorQuantidadeMaiorQueZero(
            this ISpecification<EstoqueFisicoQuantidade> specification)
        {
            // Matches when at least one entry in Estoque.Quantidades is above zero, not when the
            // total is. Entries of -5 and 2 match although they sum to -3, and an empty
            // Quantidades never matches.
            return new AndSpecification<EstoqueFisicoQuantidade>(
                specification,
                new DirectSpecification<EstoqueFisicoQuantidade>(x => x.Estoque.Quantidades.Any(i => i.Quantidade > 0))
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidade> PorProdutoReferencia(string id)
        {
            return new DirectSpecification<EstoqueFisicoQuantidade>(
                x => x.ProdutoReferencia.Equals(Domain.Core.HelperObjectId.TryParseReferencia(id)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidade> PorProdutoReferencia(
            this ISpecification<EstoqueFisicoQuantidade> specification, IEnumerable<ObjectId> ids)
        {
            // Uses the same membership test as the standalone PorProdutoReferencia overload, ANDed
            // onto the given specification.
            return new AndSpecification<EstoqueFisicoQuantidade>(
                specification,
                new DirectSpecification<EstoqueFisicoQuantidade>(x => ids.Contains(x.ProdutoReferencia))
            );
        }
    }
}
