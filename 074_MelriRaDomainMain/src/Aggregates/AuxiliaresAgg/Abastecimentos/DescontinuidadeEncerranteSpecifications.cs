/*
 * Builds composable query filters for DescontinuidadeEncerrante records and their
 * plate-substitution subtype. Each extension method takes an existing specification and joins one
 * new predicate to it with AndSpecification, so calls can be chained and every added condition
 * must hold. Most predicates read fields of the nested QuebraContinuidadeEncerrante, and the
 * methods keep no shared state.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public static class DescontinuidadeEncerranteSpecifications
    {
        public static ISpecification<DescontinuidadeEncerrante> PorIdAbastecimento(
            this ISpecification<DescontinuidadeEncerrante> specification, string idAbastecimento)
        {
            return new AndSpecification<DescontinuidadeEncerrante>(specification,
                PorIdAbastecimento(idAbastecimento));
        }

        /// <summary>
        /// Standalone form with no incoming specification, so it can start a chain; the extension
        /// overload above and PorCriadoPorPerdaComunicacao both reuse it.
        /// </summary>
        public static ISpecification<DescontinuidadeEncerrante> PorIdAbastecimento(string idAbastecimento)
        {
            return
                new DirectSpecification<DescontinuidadeEncerrante>(
                    x => x.QuebraContinuidadeEncerrante.IdAbastecimento == idAbastecimento);
        }

        public static ISpecification<DescontinuidadeEncerrante> PorIdBico(
            this ISpecification<DescontinuidadeEncerrante> specification, string idBico)
        {
            return new AndSpecification<DescontinuidadeEncerrante>(specification,
                new DirectSpecification<DescontinuidadeEncerrante>(x => x.QuebraContinuidadeEncerrante.IdBico == idBico));
        }

        public static ISpecification<DescontinuidadeEncerrante> PorNumeroBico(
            this ISpecification<DescontinuidadeEncerrante> specification, int numeroBico)
        {
            return new AndSpecification<DescontinuidadeEncerrante>(specification,
                new DirectSpecification<DescontinuidadeEncerrante>(x => x.QuebraContinuidadeEncerrante.NumeroBico == numeroBico));
        }

        public static ISpecification<DescontinuidadeEncerrante> NaoVerificadoRemanescente(this ISpecification<DescontinuidadeEncerrante> specification)
        {
            return new AndSpecification<DescontinuidadeEncerrante>(specification,
                new DirectSpecification<DescontinuidadeEncerrante>(x => !x.VerificadoRemanescente));
        }

        /// <summary>
        /// The type test matches instances of the subtype, but the result is still typed over the
        /// base class, so PorPeriodo cannot be chained onto it directly.
        /// </summary>
        public static ISpecification<DescontinuidadeEncerrante> PorTipoSubstituicaoPlacaEletronica(this ISpecification<DescontinuidadeEncerrante> specification)
        {
            return new AndSpecification<DescontinuidadeEncerrante>(specification,
                new DirectSpecification<DescontinuidadeEncerrante>(x => x is DescontinuidadeEncerranteSubstituicaoPlaca));
        }

        /// <summary>
        /// Both bounds are inclusive and compare full DateTime values, so a dataFinal at midnight
        /// leaves out substitutions later that same day.
        /// </summary>
        public static ISpecification<DescontinuidadeEncerranteSubstituicaoPlaca> PorPeriodo(
            this ISpecification<DescontinuidadeEncerranteSubstituicaoPlaca> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<DescontinuidadeEncerranteSubstituicaoPlaca>(specification,
                new DirectSpecification<DescontinuidadeEncerranteSubstituicaoPlaca>(x => x.DataDaSubstituicao >= dataInicial && x.DataDaSubstituicao <= dataFinal));
        }

        /// <summary>
        /// Reuses the standalone PorIdAbastecimento with string.Empty, so only records whose
        /// IdAbastecimento equals that exact value match.
        /// </summary>
        public static ISpecification<DescontinuidadeEncerrante> PorCriadoPorPerdaComunicacao(this ISpecification<DescontinuidadeEncerrante> specification)
        {
            return new AndSpecification<DescontinuidadeEncerrante>(specification,
                PorIdAbastecimento(string.Empty));
        }

        /// <summary>
        /// A MongoDB ObjectId begins with a creation timestamp and compares in that order, so this
        /// keeps documents whose id sorts strictly after the given one; the given id itself is
        /// excluded.
        /// </summary>
        public static ISpecification<DescontinuidadeEncerrante> PorDataInclusaoMaiorQue(this ISpecification<DescontinuidadeEncerrante> specification, ObjectId id)
        {
            return new AndSpecification<DescontinuidadeEncerrante>(specification,
                new DirectSpecification<DescontinuidadeEncerrante>(x => x.Id > id));
        }
    }
}
