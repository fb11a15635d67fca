/*
 * Builds query specifications over TipoPersonalizado by module code, with extension methods to
 * combine them.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado
{
    public static class TipoPersonalizadoSpecification
    {
        public static ISpecification<TipoPersonalizado> PorModulo(int codigoModulo)
        {
            // PorModulo(0) matches the types without a module.
            var qryCodigos = new DirectSpecification<TipoPersonalizado>(x => x.CodigoModulo == codigoModulo);

            return qryCodigos;
        }

        /// <summary>
        /// Combines two specifications so that either can match. For example,
        /// PorModulo(3).Or(PorModulo(5)) selects types with module code 3 or 5.
        /// </summary>
        public static ISpecification<TipoPersonalizado> Or(this ISpecification<TipoPersonalizado> spec, ISpecification<TipoPersonalizado> specification)
        {
            return new OrSpecification<TipoPersonalizado>(spec, specification);
        }

        /// <summary>
        /// Both specifications must match, so two different module codes combined this way select
        /// nothing.
        /// </summary>
        public static ISpecification<TipoPersonalizado> And(this ISpecification<TipoPersonalizado> spec, ISpecification<TipoPersonalizado> specification)
        {
            return new AndSpecification<TipoPersonalizado>(spec, specification);
        }
    }
}
