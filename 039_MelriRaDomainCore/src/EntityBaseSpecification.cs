/*
 * Builds reusable query specifications for entities keyed by a MongoDB ObjectId: match everything,
 * match one id, match a normalized search term, or match an inclusion-date range. Each static
 * method returns a new ISpecification<T> wrapping a predicate, so callers can combine
 * specifications or pass them on with no shared state.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Core
{
    public static class EntityBaseSpecification<T> where T : class, IEntity<ObjectId>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> All()
        {
            return new TrueSpecification<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> PorId(string id)
        {
            // ObjectId.Parse sits inside the predicate, so a malformed id throws when the
            // specification is evaluated, not when this method returns.
            return new DirectSpecification<T>(x => x.Id.Equals(ObjectId.Parse(id)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> PorId(ObjectId id)
        {
            return new DirectSpecification<T>(x => x.Id.Equals(id));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> PorInformacaoPesquisa(string informacao)
        {
            // The term loses diacritics and is lowercased before matching, so stored search
            // information must be in that same form to match.
            return new DirectSpecification<T>(x => x.InformacoesPesquisa.Contains(HelperString.RemoveDiacritics(informacao).ToLower()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<T> PorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            // An ObjectId embeds its creation timestamp, so ids generated for the start of
            // dataInicial's day and for dataFinal.ToFinalDia() bound the inclusion dates.
            var inicial = ObjectId.GenerateNewId(dataInicial.Date);
            var final = ObjectId.GenerateNewId(dataFinal.ToFinalDia());
            return new DirectSpecification<T>(x => x.Id >= inicial && x.Id <= final);
        }
    }
}
