/*
 * Builds query criteria for MapaResumoLocal by chaining. All() gives an always-true base, and each
 * extension wraps the criteria so far in an AndSpecification with one more predicate. For example,
 * All().PorNumeroFabricacao(n).PorDataMovimentoMaiorIgual(d1).PorDataMovimentoMenorIgual(d2)
 * selects maps of serial n whose DataMovimento lies in the inclusive range d1..d2.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public static class MapaResumoLocalSpecifications
    {
        public static ISpecification<MapaResumoLocal> All()
        {
            return new TrueSpecification<MapaResumoLocal>();
        }

        public static ISpecification<MapaResumoLocal> PorNumeroFabricacao(this ISpecification<MapaResumoLocal> specification, string numeroFabricacao)
        {
            // Uses string.Equals, so the match is exact and case-sensitive.
            return new AndSpecification<MapaResumoLocal>(specification, new DirectSpecification<MapaResumoLocal>(m => m.NumeroFabricacao.Equals(numeroFabricacao)));
        }

        public static ISpecification<MapaResumoLocal> PorDataMovimentoMaiorIgual(this ISpecification<MapaResumoLocal> specification, DateTime data)
        {
            return new AndSpecification<MapaResumoLocal>(specification, new DirectSpecification<MapaResumoLocal>(m => m.DataMovimento >= data));
        }

        /// <summary>
        /// The comparison includes the time of day, so an upper bound at midnight excludes records
        /// later on that same date.
        /// </summary>
        public static ISpecification<MapaResumoLocal> PorDataMovimentoMenorIgual(this ISpecification<MapaResumoLocal> specification, DateTime data)
        {
            return new AndSpecification<MapaResumoLocal>(specification, new DirectSpecification<MapaResumoLocal>(m => m.DataMovimento <= data));
        }
    }
}
