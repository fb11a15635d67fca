/*
 * Adds a same-day filter on VolumeInicial to an existing specification by combining both with a
 * logical and.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public static class VolumeInicialSpecification
    {
        public static ISpecification<VolumeInicial> PorData(this ISpecification<VolumeInicial> specification, DateTime data)
        {
            return new AndSpecification<VolumeInicial>(specification,
                new DirectSpecification<VolumeInicial>(x => x.Data == data.Date));
        }
    }
}
