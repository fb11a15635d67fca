/*
 * Adds chainable filters for blocked entries. Each extension takes an existing specification and
 * returns a new AndSpecification that pairs it with a DirectSpecification testing one property, so
 * calls can be stacked, as in spec.PorTipo(t).PorNumero(5).
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public static class MesaContaClienteBloqueadaSpecifications
    {
        /// <summary>
        /// Keeps the incoming specification and adds an exact equality test on Tipo.
        /// </summary>
        public static ISpecification<MesaContaClienteBloqueada> PorTipo(this ISpecification<MesaContaClienteBloqueada> specification, TipoMesaContaCliente tipo)
        {
            return new
                AndSpecification<MesaContaClienteBloqueada>(specification, new DirectSpecification<MesaContaClienteBloqueada>(x => x.Tipo == tipo));
        }

        /// <summary>
        /// Keeps the incoming specification and adds an exact test on Numero.
        /// </summary>
        public static ISpecification<MesaContaClienteBloqueada> PorNumero(this ISpecification<MesaContaClienteBloqueada> specification, long numero)
        {
            return new
                AndSpecification<MesaContaClienteBloqueada>(specification, new DirectSpecification<MesaContaClienteBloqueada>(x => x.Numero== numero));
        }
    }
}
