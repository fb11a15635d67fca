/*
 * Builds query specifications that select CTe correction letters by the ObjectId of their
 * referenced CTe, either alone or ANDed onto an existing specification through the extension
 * overload.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public static class CartaCorrecaoCTeSpecification
    {
        public static ISpecification<CartaCorrecaoCTe> PorCTeReferencia(ObjectId idCte)
        {
            return new DirectSpecification<CartaCorrecaoCTe>(x => x.CTeReferencia.Equals(idCte));
        }

        public static ISpecification<CartaCorrecaoCTe> PorCTeReferencia(this ISpecification<CartaCorrecaoCTe> specification, ObjectId idCte)
        {
            // Wraps the given specification and the reference filter in an AndSpecification, so a
            // letter must satisfy both.
            return new AndSpecification<CartaCorrecaoCTe>(specification, PorCTeReferencia(idCte));
        }
    }
}
