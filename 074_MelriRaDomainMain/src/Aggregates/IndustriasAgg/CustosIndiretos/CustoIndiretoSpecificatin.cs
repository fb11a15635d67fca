/*
 * This extension narrows any CustoIndireto specification to a range of months by AND-ing it with a
 * filter on DataReferencia. Both bounds are truncated to the first of their month.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos
{
    public static class CustoIndiretoSpecificatin
    {
        public static ISpecification<CustoIndireto> PorPeriodoReferencia(this ISpecification<CustoIndireto> spedSpecification, DateTime mesAnoInicio, DateTime mesAnoFim)
        {
            var dataReferenciaInicio = new DateTime(mesAnoInicio.Year, mesAnoInicio.Month, 1);
            // Stored dates are always the first of a month, so truncating the end bound keeps its
            // month included. A start later than the end matches nothing.
            var dataReferenciaFim = new DateTime(mesAnoFim.Year, mesAnoFim.Month, 1);

            return new AndSpecification<CustoIndireto>(spedSpecification,
                new DirectSpecification<CustoIndireto>(x => x.DataReferencia >= dataReferenciaInicio && x.DataReferencia <= dataReferenciaFim));
        }
    }   
}
