/*
 * Adds a fluent filter that narrows an existing specification of break records to a single nozzle
 * id.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public static class QuebraContinuidadeEncerranteSpecifications
    {
        public static ISpecification<RegistroQuebraContinuidadeEncerrante> PorIdBico(
            this ISpecification<RegistroQuebraContinuidadeEncerrante> specification, string idBico)
        {
            // The nozzle condition is combined with the incoming specification through
            // AndSpecification, so a record matches only when both hold.
            return new AndSpecification<RegistroQuebraContinuidadeEncerrante>(specification, new DirectSpecification<RegistroQuebraContinuidadeEncerrante>(
                x => x.QuebraContinuidadeEncerrante.IdBico == idBico));
        }
    }
}
