/*
 * Builds query specifications over RequisicaoExterna for a date range, a movement reference and a
 * table/account number, joining conditions with AndSpecification. The extension overloads chain a
 * new filter onto an existing specification, and both must hold.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas
{
    public static class RequisicaoExternaSpecification
    {
        public static ISpecification<RequisicaoExterna> PorDataHora(DateTime dataInicial, DateTime dataFinal)
        {
            // The lower bound is dataInicial truncated to midnight, and it is inclusive. A start
            // of 10:30 on a day still matches records from 00:00 that day.
            var dataInicialSpec = new DirectSpecification<RequisicaoExterna>(s => s.DataHora >= dataInicial.Date);
            // The upper bound is inclusive and uses whatever HelperDate.ToFinalDia returns for
            // dataFinal.
            var dataFinalSpec = new DirectSpecification<RequisicaoExterna>(s => s.DataHora <= HelperDate.ToFinalDia(dataFinal));

            return new AndSpecification<RequisicaoExterna>(dataInicialSpec, dataFinalSpec);
        }

        public static ISpecification<RequisicaoExterna> PorDataHora(this ISpecification<RequisicaoExterna> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<RequisicaoExterna>(specification, PorDataHora(dataInicial, dataFinal));
        }

        public static ISpecification<RequisicaoExterna> PorMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            return new DirectSpecification<RequisicaoExterna>(s => s.MovimentacaoReferencia.Equals(movimentacaoReferencia));
        }
        public static ISpecification<RequisicaoExterna> PorNumeroMesaContaCliente(this ISpecification<RequisicaoExterna> specification, long numeroMesaContaCliente)
        {
            // Exact match only. Passing 0 matches records whose table/account number was never
            // set, since the field defaults to 0.
            return new AndSpecification<RequisicaoExterna>(specification, new DirectSpecification<RequisicaoExterna>(s => s.NumeroMesaContaCliente.Equals(numeroMesaContaCliente)));
        }
    }
}
