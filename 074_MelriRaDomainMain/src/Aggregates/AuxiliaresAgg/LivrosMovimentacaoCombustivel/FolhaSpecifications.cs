/*
 * Extension methods that chain date, fuel and active-state filters onto a sheet specification.
 * Each method ANDs a new predicate with the incoming specification and returns the combined one.
 * Calls can therefore be chained in any order to narrow a query, and the starting specification is
 * kept as the left operand.
 */
using System;
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;


namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public static class FolhaSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorInicioMesAteMenorData(this ISpecification<Folha> specification, DateTime data)
        {
            // The range runs from day 1 at midnight up to, but excluding, midnight of the given
            // day, so data on the 15th covers days 1 to 14 whatever its time.
            DateTime dataInicial = new DateTime(data.Year, data.Month, 1);
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Data >= dataInicial && x.Data < data.Date));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorMes(this ISpecification<Folha> specification, DateTime data)
        {
            DateTime dataInicial = new DateTime(data.Year, data.Month, 1);
            // Both bounds are at midnight, and the end bound is inclusive, so it equals the
            // month's last day at 00:00. In a leap-year February, DaysInMonth gives 29.
            DateTime dataFinal = new DateTime(data.Year, data.Month, DateTime.DaysInMonth(data.Year, data.Month));
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Data >= dataInicial && x.Data <= dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorPeriodo(this ISpecification<Folha> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive and are compared with their time of day exactly as passed.
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Data >= dataInicial && x.Data <= dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorData(this ISpecification<Folha> specification, DateTime data)
        {
            // This is an equality test against midnight of the given day, so it matches only
            // stored dates whose time part is zero.
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Data == data.Date));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorCombustivel(this ISpecification<Folha> specification, string combustivelReferencia)
        {
            // A null, empty or whitespace reference ANDs with TrueSpecification, which leaves the
            // filter unchanged. Otherwise the text is parsed as a MongoDB ObjectId, which takes 24
            // hex characters.
            return !string.IsNullOrWhiteSpace(combustivelReferencia) ? new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.CombustivelReferencia.Equals(ObjectId.Parse(combustivelReferencia)))) : new AndSpecification<Folha>(specification, new TrueSpecification<Folha>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorInativo(this ISpecification<Folha> specification)
        {
            // This keeps only sheets flagged as deactivated; PorAtivo below is its opposite.
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Desativada == true));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorAtivo(this ISpecification<Folha> specification)
        {
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Desativada == false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorPosteriorData(this ISpecification<Folha> specification, DateTime data)
        {
            // This is a strict comparison that uses the full time, so a sheet stamped exactly at
            // data is excluded.
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Data > data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Folha> PorDataIgualEMaior(this ISpecification<Folha> specification, DateTime data)
        {
            // This truncates to midnight first, so every sheet from the start of that day onward
            // matches.
            return new AndSpecification<Folha>(specification, new DirectSpecification<Folha>(x => x.Data >= data.Date));
        }
    }
}
