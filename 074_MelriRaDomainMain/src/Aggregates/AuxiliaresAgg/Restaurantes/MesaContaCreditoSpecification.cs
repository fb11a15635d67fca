/*
 * Builds MesaContaCredito filters by NumeroMesaConta, by CreditoUtilizado and by a DataHora range.
 * Each criterion comes as a pair: a static factory that returns the bare predicate, and an
 * extension method that ANDs it onto an existing specification. This lets filters chain, as in
 * spec.PorNumeroMesaConta(n).PorCreditoNaoUtilizado().
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public static class MesaContaCreditoSpecification
    {
        /// <summary>
        /// Unlike PorEmpresa for delivery items, this has no null or empty guard, so every
        /// extension here always adds a condition.
        /// </summary>
        public static ISpecification<MesaContaCredito> PorNumerosMesaConta(this ISpecification<MesaContaCredito> specification, IEnumerable<long> numerosMesaConta)
        {
            return new AndSpecification<MesaContaCredito>(specification, PorNumerosMesaConta(numerosMesaConta));
        }

        /// <summary>
        /// An empty list matches no record, so ANDing it into a chain makes the whole chain match
        /// nothing.
        /// </summary>
        public static ISpecification<MesaContaCredito> PorNumerosMesaConta(IEnumerable<long> numerosMesaConta)
        {
            return new DirectSpecification<MesaContaCredito>(x => numerosMesaConta.Contains(x.NumeroMesaConta));
        }

        public static ISpecification<MesaContaCredito> PorCreditoNaoUtilizado(this ISpecification<MesaContaCredito> specification)
        {
            return new AndSpecification<MesaContaCredito>(specification, PorCreditoNaoUtilizado());                  
        }

        public static ISpecification<MesaContaCredito> PorCreditoNaoUtilizado()
        {
            return new DirectSpecification<MesaContaCredito>(x => x.CreditoUtilizado == false);
        }

        public static ISpecification<MesaContaCredito> PorNumeroMesaConta(this ISpecification<MesaContaCredito> specification, long numeroMesaConta)
        {
            return new AndSpecification<MesaContaCredito>(specification, PorNumeroMesaConta(numeroMesaConta));          
        }
        public static ISpecification<MesaContaCredito> PorNumeroMesaConta(long numeroMesaConta)
        {
            return new DirectSpecification<MesaContaCredito>(x => x.NumeroMesaConta.Equals(numeroMesaConta));
        }

        public static ISpecification<MesaContaCredito> PorCreditoUtilizado(this ISpecification<MesaContaCredito> specification)
        {
            return new AndSpecification<MesaContaCredito>(specification, PorCreditoUtilizado());
        }
        /// <summary>
        /// This and PorCreditoNaoUtilizado are exact complements, so chaining both yields an empty
        /// result.
        /// </summary>
        public static ISpecification<MesaContaCredito> PorCreditoUtilizado()
        {
            return new DirectSpecification<MesaContaCredito>(x => x.CreditoUtilizado);
        }

        public static ISpecification<MesaContaCredito> PorPeriodo(this ISpecification<MesaContaCredito> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<MesaContaCredito>(specification, PorPeriodo(dataInicial, dataFinal));
        }
        /// <summary>
        /// Both bounds are inclusive. With dataInicial 10:00 and dataFinal 12:00, records at
        /// exactly 10:00 and at exactly 12:00 both match. If dataInicial is later than dataFinal,
        /// nothing matches.
        /// </summary>
        public static ISpecification<MesaContaCredito> PorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            return new DirectSpecification<MesaContaCredito>(x => x.DataHora >= dataInicial && x.DataHora <= dataFinal);                            
        }
    }
}
