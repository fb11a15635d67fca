/*
 * Builds query filters for CreditoMesaConta records. They select by one NumeroMesaConta or by a
 * list of them, by whether the credit was used, and by a DateTime range. Each criterion comes as a
 * standalone factory and as an extension overload that ANDs it onto an existing specification. A
 * caller can therefore start from one filter and chain the rest, as in
 * PorNumeroMesaConta(12).PorCreditoNaoUtilizado().
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Exceptions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public static class CreditoMesaContaSpecification
    {
        public static ISpecification<CreditoMesaConta> PorNumerosMesaConta(
            this ISpecification<CreditoMesaConta> specification, IEnumerable<long> numerosMesaConta)
        {
            // The incoming specification is the left operand of the And, and both must hold for a
            // record to match.
            return new AndSpecification<CreditoMesaConta>(specification, PorNumerosMesaConta(numerosMesaConta));
        }


        [SuppressMessage("ReSharper", "AccessToModifiedClosureInCtor")]
        public static ISpecification<CreditoMesaConta> PorNumerosMesaConta(IEnumerable<long> numerosMesaConta)
        {
            // A record matches when the sequence contains its NumeroMesaConta. An empty sequence
            // matches no record.
            return new DirectSpecification<CreditoMesaConta>(x => numerosMesaConta.Contains(x.NumeroMesaConta));
        }

        public static ISpecification<CreditoMesaConta> PorCreditoNaoUtilizado(
            this ISpecification<CreditoMesaConta> specification)
        {
            return new AndSpecification<CreditoMesaConta>(specification, PorCreditoNaoUtilizado());
        }

        public static ISpecification<CreditoMesaConta> PorCreditoNaoUtilizado()
        {
            // This filter is the complement of PorCreditoUtilizado. Chaining both onto one
            // specification leaves no record able to match.
            return new DirectSpecification<CreditoMesaConta>(x => x.CreditoUtilizado == false);
        }

        public static ISpecification<CreditoMesaConta> PorNumeroMesaConta(
            this ISpecification<CreditoMesaConta> specification, long numeroMesaConta)
        {
            return new AndSpecification<CreditoMesaConta>(specification, PorNumeroMesaConta(numeroMesaConta));
        }

        [SuppressMessage("ReSharper", "AccessToModifiedClosureInCtor")]
        public static ISpecification<CreditoMesaConta> PorNumeroMesaConta(long numeroMesaConta)
        {
            // Single-number counterpart of PorNumerosMesaConta, with the same result as passing a
            // one-element list.
            return new DirectSpecification<CreditoMesaConta>(x => x.NumeroMesaConta.Equals(numeroMesaConta));
        }

        public static ISpecification<CreditoMesaConta> PorCreditoUtilizado(
            this ISpecification<CreditoMesaConta> specification)
        {
            return new AndSpecification<CreditoMesaConta>(specification, PorCreditoUtilizado());
        }

        public static ISpecification<CreditoMesaConta> PorCreditoUtilizado()
        {
            return new DirectSpecification<CreditoMesaConta>(x => x.CreditoUtilizado);
        }

        public static ISpecification<CreditoMesaConta> PorPeriodo(
            this ISpecification<CreditoMesaConta> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<CreditoMesaConta>(specification, PorPeriodo(dataInicial, dataFinal));
        }

        [SuppressMessage("ReSharper", "AccessToModifiedClosureInCtor")]
        public static ISpecification<CreditoMesaConta> PorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive, so a credit stamped exactly at dataFinal matches. If
            // dataFinal carries a midnight time, later hours of that day fall outside the range.
            // If dataInicial is after dataFinal, nothing matches.
            return new DirectSpecification<CreditoMesaConta>(x => x.DataHora >= dataInicial && x.DataHora <= dataFinal);
        }
    }
}
