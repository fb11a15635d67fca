/*
 * Builds specifications that keep a Receita only when its MovimentacaoData falls within whole
 * calendar days. An extension overload narrows an existing specification by the same range.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
    public static class ReceitaSpecification
    {
        public static ISpecification<Receita> PorMovimentacaoData(DateTime dataInicial, DateTime dataFinal)
        {
            // The lower bound uses only the date part, so a dataInicial of 10:30 becomes 00:00
            // that day.
            var specData = new AndSpecification<Receita>(
                new DirectSpecification<Receita>(s => s.MovimentacaoData >= dataInicial.Date),
                new DirectSpecification<Receita>(s =>
                    s.MovimentacaoData <= HelperDate.ToFinalDia(dataFinal))); // pega até meia noite do dia final
            return specData;
        }

        public static ISpecification<Receita> PorMovimentacaoData(this ISpecification<Receita> specification,
            DateTime dataInicial, DateTime dataFinal)
        {
            // Combines the caller's specification with the date range using AND, so a receita must
            // satisfy both.
            return new AndSpecification<Receita>(specification, PorMovimentacaoData(dataInicial, dataFinal));
        }
    }
}
