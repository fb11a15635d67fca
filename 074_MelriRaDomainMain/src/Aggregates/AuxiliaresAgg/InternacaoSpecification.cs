/*
 * Extension methods that add filters to an Internacao specification by wrapping it with a new
 * condition in an AndSpecification, so calls can be chained into one combined query.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg
{
    using System;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using MongoDB.Bson;

    public static class InternacaoSpecification
    {
        public static ISpecification<Internacao> PorSituacaoEmAndamento(this ISpecification<Internacao> specification, bool mostrarObitosEAltas)
        {
            // When mostrarObitosEAltas is true, the added TrueSpecification accepts everything and
            // leaves the filter as it was; otherwise only stays with neither Alta nor Obito set
            // are kept.
            return
                mostrarObitosEAltas ?
                    new AndSpecification<Internacao>(specification, new TrueSpecification<Internacao>()) :
                    new AndSpecification<Internacao>(specification, new DirectSpecification<Internacao>(x => x.Alta == null && x.Obito == null));
        }

        public static ISpecification<Internacao> PorAnimalReferencia(this ISpecification<Internacao> specification, ObjectId animalReferencia)
        {
            return new AndSpecification<Internacao>(specification, new DirectSpecification<Internacao>(x => x.AnimalReferencia.Equals(animalReferencia)));
        }

        public static ISpecification<Internacao> PorDataInicialFinal(this ISpecification<Internacao> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // The bounds are ObjectIds built from dates, which works because an ObjectId begins
            // with its creation timestamp. For example, a dataInicial of 14:30 on some day becomes
            // that day's midnight, so records created earlier that day still match.
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var final = ObjectId.GenerateNewId(HelperDate.ToFinalDia(dataFinal));

            return new AndSpecification<Internacao>(specification, new DirectSpecification<Internacao>(x => x.Id >= idInicial && x.Id <= final));
        }
    }
}
