/*
 * Narrows a Custo specification to an inclusion-date range. ObjectIds lead with their creation
 * timestamp, so ids generated from the start date's midnight and from dataFinal.ToFinalDia() bound
 * Id, and this filter is ANDed with the incoming specification.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos
{
    public static class CustoSpecification
    {
        public static ISpecification<Custo> PorDataInclusao(this ISpecification<Custo> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());
            return new AndSpecification<Custo>(specification, new DirectSpecification<Custo>(x => x.Id > idInicial && x.Id <= idFinal));
        }
    }
}
