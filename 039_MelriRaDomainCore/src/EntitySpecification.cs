/*
 * Builds reusable query specifications over IEntity types. They filter on the Ativo flag, on Id
 * equality or an inclusive Id range, or on Versao, and one matches every entity. Each factory
 * wraps its predicate lambda in a new specification object, so calls never share state.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Core
{
    public class EntitySpecification<T> where T : class, IEntity
    {
        public static ISpecification<T> Ativo()
        {
            return new DirectSpecification<T>(x => x.Ativo);
        }

        public static ISpecification<T> Inativo()
        {
            return new DirectSpecification<T>(x => !x.Ativo);
        }

        public static ISpecification<T> All()
        {
            return new TrueSpecification<T>();
        }

        public static ISpecification<T> PorId(ObjectId id)
        {
            return new DirectSpecification<T>(x => x.Id.Equals(id));
        }

        public static ISpecification<T> PorId(string id)
        {
            // The string must be a valid 24-digit hex ObjectId, because ObjectId.Parse throws on
            // anything else.
            return new DirectSpecification<T>(x => x.Id.Equals(ObjectId.Parse(id)));
        }

        public static ISpecification<T> PorIntervaloId(ObjectId idInicial, ObjectId idfinal)
        {
            // Both bounds are inclusive, and ObjectId ordering compares the creation timestamp
            // bytes first.
            return new DirectSpecification<T>(x => x.Id >= idInicial && x.Id <= idfinal);
        }

        public static ISpecification<T> VersaoMaiorQue(System.TimeSpan versao)
        {
            return new DirectSpecification<T>(x => x.Versao > versao);
        }
    }
}
