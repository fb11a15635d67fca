/*
 * Builds query filters for CartaCorrecaoCTe records by the ObjectId of the referenced CTe. A
 * standalone factory produces the base filter, and an extension overload ANDs that same filter
 * onto an existing specification so that calls can be chained.
 */
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Data.Core.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public static class CartaCorrecaoCTeSpecifications
    {
        [SuppressMessage("ReSharper", "AccessToModifiedClosureInCtor")]
        public static ISpecification<CartaCorrecaoCTe> PorCTeReferencia(ObjectId idCte)
        {
            return new DirectSpecification<CartaCorrecaoCTe>(x => x.CTeReferencia.Equals(idCte));
        }

        public static ISpecification<CartaCorrecaoCTe> PorCTeReferencia(this ISpecification<CartaCorrecaoCTe> specification, ObjectId idCte)
        {
            // The caller's specification is the left operand. Both it and the CTe filter must hold
            // for a record to match.
            return new AndSpecification<CartaCorrecaoCTe>(specification, PorCTeReferencia(idCte));
        }
    }
}
