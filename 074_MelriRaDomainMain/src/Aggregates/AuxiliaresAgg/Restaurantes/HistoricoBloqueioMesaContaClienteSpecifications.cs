/*
 * Adds a filtering step that narrows an existing specification of these entries to those whose
 * Numero equals a given value.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public static class HistoricoBloqueioMesaContaClienteSpecifications
    {
        public static ISpecification<HistoricoBloqueioMesaContaCliente> PorNumero(this ISpecification<HistoricoBloqueioMesaContaCliente> specification, Int64 numero)
        {
            // The given specification and the Numero equality test are both wrapped in one
            // AndSpecification, so calls can chain, with each call adding one more condition.
            return new AndSpecification<HistoricoBloqueioMesaContaCliente>(specification, new DirectSpecification<HistoricoBloqueioMesaContaCliente>(x => x.Numero == numero));
        }
    }
}
