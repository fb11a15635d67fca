/*
 * Adds chainable filters for FarmaciaPopular queries. Each extension method wraps the incoming
 * specification in an AndSpecification with one more predicate, so calls can be stacked on a base
 * specification.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares
{
    public static class FarmaciaPopularSpecification
    {
        public static ISpecification<FarmaciaPopular> PorCodigoSituacao(this ISpecification<FarmaciaPopular> specification, string codigoSituacao)
        {
            return new AndSpecification<FarmaciaPopular>(specification, new DirectSpecification<FarmaciaPopular>(x => x.CodigoSituacao.Equals(codigoSituacao)));
        }

        public static ISpecification<FarmaciaPopular> PorDataInclusao(this ISpecification<FarmaciaPopular> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // The date range is matched against Id because an ObjectId begins with its creation
            // timestamp. Using .Date moves the start to midnight, so an input of 10:30 still takes
            // in that whole day. The upper bound comes from HelperDate.ToFinalDia.
            var inicial = ObjectId.GenerateNewId(dataInicial.Date);
            var final = ObjectId.GenerateNewId(HelperDate.ToFinalDia(dataFinal));

            Expression<Func<FarmaciaPopular, bool>> predicate = x => x.Id >= inicial && x.Id <= final;

            return new AndSpecification<FarmaciaPopular>(specification, new DirectSpecification<FarmaciaPopular>(predicate));
        }

        public static ISpecification<FarmaciaPopular> SemParcelaGerada(this ISpecification<FarmaciaPopular> specification)
        {
            return new AndSpecification<FarmaciaPopular>(specification, new DirectSpecification<FarmaciaPopular>(x => !x.ParcelaGerada));
        }
    }
}
