/*
 * Extension methods that narrow a Transferencia query. Each one wraps the incoming specification
 * in an AndSpecification with one extra predicate, so calls chain: for example,
 * spec.PorIncluida().PorContaOrigem(id) keeps only included transfers from that source account.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesTransferencias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Core;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias
{
    public static class TransferenciaSpecification
    {
        public static ISpecification<Transferencia> PorDataHoraCompetencia(this ISpecification<Transferencia> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // The start bound is dataInicial truncated to midnight by .Date, so a start of 14:30
            // still includes transfers from earlier that day. The end bound is whatever ToFinalDia
            // returns for dataFinal, and both bounds are inclusive.
            var specificationEhCompetencia = new DirectSpecification<Transferencia>(
                x => x.DataHoraCompetencia >= dataInicial.Date && x.DataHoraCompetencia <= (dataFinal).ToFinalDia()
            );

            return new AndSpecification<Transferencia>(specification, specificationEhCompetencia);
        }

        public static ISpecification<Transferencia> PorEstornada(this ISpecification<Transferencia> specification)
        {
            var spec = new DirectSpecification<Transferencia>(x => x.Situacao.Codigo.Equals(Situacoes.estornado));
            return new AndSpecification<Transferencia>(specification, spec);
        }

        public static ISpecification<Transferencia> PorIncluida(this ISpecification<Transferencia> specification)
        {
            var spec = new DirectSpecification<Transferencia>(x => x.Situacao.Codigo.Equals(Situacoes.incluido));
            return new AndSpecification<Transferencia>(specification, spec);
        }

        public static ISpecification<Transferencia> PorContaOrigem(this ISpecification<Transferencia> specification, string contaReferencia)
        {
            // A null or empty reference adds no filter and returns the specification unchanged, so
            // an optional account id can be passed straight through.
            if (contaReferencia.IsNullOrEmpty())
                return specification;

            // TryParseReferencia runs inside the expression, so the string is converted when the
            // predicate is evaluated, not when this method runs.
            var spec = new DirectSpecification<Transferencia>(x => x.ContaOrigem.Id.Equals(contaReferencia.TryParseReferencia()));
            return new AndSpecification<Transferencia>(specification, spec);
        }

        public static ISpecification<Transferencia> PorContaDestino(this ISpecification<Transferencia> specification, string contaReferencia)
        {
            // As with the source account, a missing destination reference leaves the incoming
            // specification as it is.
            if (contaReferencia.IsNullOrEmpty())
                return specification;

            var spec = new DirectSpecification<Transferencia>(x => x.ContaDestino.Id.Equals(contaReferencia.TryParseReferencia()));
            return new AndSpecification<Transferencia>(specification, spec);
        }
    }
}
