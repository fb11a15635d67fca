/*
 * Builds composable query filters over EntregaDelivery records. Each extension method wraps the
 * incoming specification in an AndSpecification with a DirectSpecification lambda, so calls chain
 * left to right and every added filter narrows the result. Some filters also have a standalone
 * overload that can start a chain. The delivery-person and company filters turn string references
 * into ObjectId values inside the lambda, and only the company filter skips itself when it is
 * given no value. No state is shared between calls beyond the arguments each lambda captures.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public static class EntregaDeliverySpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorSituacao(this ISpecification<EntregaDelivery> specification, int codigoSituacao)
        {
            // The standalone overload supplies the predicate, so both forms filter the same way;
            // this one only adds the AND with the chain built so far.
            return new AndSpecification<EntregaDelivery>(specification, PorSituacao(codigoSituacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorSituacao(int codigoSituacao)
        {
            // Compares the stored situation code by plain equality, so a code that no delivery
            // carries simply matches nothing.
            return new DirectSpecification<EntregaDelivery>(delivery => delivery.SituacaoEntrega == codigoSituacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorDataEntrega(this ISpecification<EntregaDelivery> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<EntregaDelivery>(specification, PorDataEntrega(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorDataEntrega(DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive, so a final bound set at midnight keeps a delivery stamped
            // exactly then but drops one later that same day.
            return new DirectSpecification<EntregaDelivery>(x => x.DataHoraEntrega >= dataInicial && x.DataHoraEntrega <= dataFinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorDataHoraEntregaRetirada(this ISpecification<EntregaDelivery> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<EntregaDelivery>(specification, PorDataHoraEntregaRetirada(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorDataHoraEntregaRetirada(DateTime dataInicial, DateTime dataFinal)
        {
            // Same inclusive range rule as the delivery date, applied to the pickup timestamp
            // instead.
            return new DirectSpecification<EntregaDelivery>(x => x.DataHoraEntregaRetirada >= dataInicial && x.DataHoraEntregaRetirada <= dataFinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorEntregador(this ISpecification<EntregaDelivery> specification, string pessoaReferencia)
        {
            // ObjectId.Parse runs inside the predicate, so a reference that is not a valid
            // ObjectId string throws when the filter is evaluated or translated, not when it is
            // built.
            return new AndSpecification<EntregaDelivery>(specification, new DirectSpecification<EntregaDelivery>(x => x.Entregador.Id.Equals(ObjectId.Parse(pessoaReferencia))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorNumero(this ISpecification<EntregaDelivery> specification, long numero)
        {
            return new AndSpecification<EntregaDelivery>(specification, new DirectSpecification<EntregaDelivery>(x => x.Numero == numero));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorEmpresa(this ISpecification<EntregaDelivery> specification, string empresaReferencia)
        {
            // A null or empty reference returns the incoming specification untouched, which makes
            // the company filter optional. Any other value must parse as an ObjectId.
            if (!string.IsNullOrEmpty(empresaReferencia))
            {
                ISpecification<EntregaDelivery> pesq = new AndSpecification<EntregaDelivery>(specification, new DirectSpecification<EntregaDelivery>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(empresaReferencia))));
                return pesq;
            }
            else
                return specification;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> SemInformacaoPesquisa(this ISpecification<EntregaDelivery> specification)
        {
            // Keeps only deliveries whose InformacoesPesquisa collection has no elements.
            return new AndSpecification<EntregaDelivery>(specification, new DirectSpecification<EntregaDelivery>(x => !x.InformacoesPesquisa.Any()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorNumeros(this ISpecification<EntregaDelivery> specification, long[] numeros)
        {
            // Matches when the delivery number is one of the given numbers. An empty array matches
            // nothing, so the whole AND chain then returns no deliveries.
            return new AndSpecification<EntregaDelivery>(specification, new DirectSpecification<EntregaDelivery>(x => numeros.Contains(x.Numero)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EntregaDelivery> PorMovimentacaoReferencia(this ISpecification<EntregaDelivery> specification, ObjectId movimentacaoReferencia)
        {
            return new AndSpecification<EntregaDelivery>(specification, new DirectSpecification<EntregaDelivery>(x => x.MovimentacaoReferencia.Equals(movimentacaoReferencia)));
        }
    }
}
