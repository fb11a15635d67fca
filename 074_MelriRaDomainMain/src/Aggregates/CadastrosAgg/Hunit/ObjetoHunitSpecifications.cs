/*
 * Builds query specifications for ObjetoHunit records that can be chained together.
 * PorNaoSincronizado gives a starting filter for unsynchronized records. Each extension method
 * wraps the specification it receives in an AndSpecification with one more criterion, so chained
 * calls narrow the result step by step. The date filter compares record Ids instead of reading a
 * stored date field.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public static class ObjetoHunitSpecifications
    {
        public static ISpecification<ObjetoHunit> PorNaoSincronizado()
        {
            return new DirectSpecification<ObjetoHunit>(x => x.Sincronizado == false);
        }

        /// <summary>
        /// Keeps every criterion already in specification and also requires EmpresaReferencia to
        /// equal empresaId.
        /// </summary>
        public static ISpecification<ObjetoHunit> PorEmpresa(this ISpecification<ObjetoHunit> specification, ObjectId empresaId)
        {
            return new AndSpecification<ObjetoHunit>(specification,
                new DirectSpecification<ObjetoHunit>(x => x.EmpresaReferencia.Equals(empresaId)));
        }


        /// <summary>
        /// The inclusion date is read from each record's ObjectId creation timestamp through
        /// PorPeriodo, so no separate date property is needed.
        /// </summary>
        public static ISpecification<ObjetoHunit> PorDataInclusao(this ISpecification<ObjetoHunit> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<ObjetoHunit>(specification, PorPeriodo(dataInicial, dataFinal));
        }

        public static ISpecification<ObjetoHunit> PorAtualizacaoDisponibilidade(this ISpecification<ObjetoHunit> specification, ObjectId referencia)
        {
            // Only AtualizacaoDisponibilidadeHunit records whose Referencia equals referencia pass
            // this criterion; records of other ObjetoHunit types are excluded.
            return new AndSpecification<ObjetoHunit>(specification, new DirectSpecification<ObjetoHunit>(x => x is AtualizacaoDisponibilidadeHunit && x.Referencia.Equals(referencia)));
        }

        public static ISpecification<ObjetoHunit> PorAgrupamento(this ISpecification<ObjetoHunit> specification, string agrupamentoReferencia)
        {
            // The type test comes before the cast, so a record of another ObjetoHunit type fails
            // the && before the cast is reached and is simply left out.
            return new AndSpecification<ObjetoHunit>(specification, new DirectSpecification<ObjetoHunit>(x => x is AtualizacaoDisponibilidadeHunit && ((AtualizacaoDisponibilidadeHunit)x).AgrupamentoReferencia == agrupamentoReferencia));
        }

        private static ISpecification<ObjetoHunit> PorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // ObjectId.GenerateNewId(DateTime) puts the given time in the Id's leading timestamp,
            // so comparing Ids orders records by creation time; .Date moves the start to midnight,
            // so 10:30 on a day becomes 00:00 that day.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            // The upper bound is built from the value ToFinalDia returns for dataFinal.
            var idDataFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            ISpecification<ObjetoHunit> periodoInicio = new DirectSpecification<ObjetoHunit>(s => s.Id >= idDataInicial);
            ISpecification<ObjetoHunit> periodoFinal = new DirectSpecification<ObjetoHunit>(s => s.Id <= idDataFinal);

            return new AndSpecification<ObjetoHunit>(periodoInicio, periodoFinal);
        }
    }
}
