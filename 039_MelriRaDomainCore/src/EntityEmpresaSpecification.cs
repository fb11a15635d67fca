/*
 * Adds company-scoped filters to the inherited company specification. The Ativo and Inativo
 * methods AND the inherited PorEmpresa filter with EntitySpecification's Ativo or Inativo check.
 * The id methods match entities by parsed ObjectId. Every method is static and returns a fresh
 * specification.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Core
{
    public class EntityEmpresaSpecification<T> : EntityBaseEmpresaSpecification<T> where T : class, IEntity, IEntityEmpresa
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> AtivoPorEmpresa(string idEmpresa)
        {
            // Both AtivoPorEmpresa overloads build the same conjunction. Only the id type handed
            // to PorEmpresa differs.
            return new AndSpecification<T>(
                EntityBaseEmpresaSpecification<T>.PorEmpresa(idEmpresa),
                EntitySpecification<T>.Ativo());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> AtivoPorEmpresa(ObjectId idEmpresa)
        {
            return new AndSpecification<T>(
                EntityBaseEmpresaSpecification<T>.PorEmpresa(idEmpresa),
                EntitySpecification<T>.Ativo());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> PorId(string id)
        {
            // Unlike PorIds, the id is parsed inside the predicate, so a bad string fails only
            // when the specification is evaluated.
            return new DirectSpecification<T>(x => x.Id.Equals(ObjectId.Parse(id)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> PorIds(IEnumerable<string> ids)
        {
            // Ids are parsed eagerly into a list, so one malformed string throws here. An empty
            // sequence yields a specification that no entity satisfies, and duplicate ids do no
            // harm.
            var parsedIds = ids.Select(ObjectId.Parse).ToList();
            return new DirectSpecification<T>(x => parsedIds.Contains(x.Id));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> InativoPorEmpresa(string idEmpresa)
        {
            return new AndSpecification<T>(
                EntityBaseEmpresaSpecification<T>.PorEmpresa(idEmpresa),
                EntitySpecification<T>.Inativo());
        }
    }
}
