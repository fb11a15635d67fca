/*
 * Builds query specifications for DePagarRetorno records: pending ones still under the retry
 * limit, a given record that is still unprocessed, and records tied to a set of DePagar ids.
 * PorEmpresa is an extension that ANDs a company filter onto any of these, as in
 * PorPendente().PorEmpresa(empresaId).
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar
{
    public static class DePagarRetornoSpecifications
    {
        /// <summary>
        /// With 5, a record at Tentativas 4 still counts as pending and one at 5 no longer does.
        /// </summary>
        public const int TentativasMaximas = 5;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<DePagarRetorno> PorPendente()
        {
            return new DirectSpecification<DePagarRetorno>(x => x.Processado == false && x.Tentativas < TentativasMaximas);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<DePagarRetorno> PorNaoProcessado(ObjectId id)
        {
            return new DirectSpecification<DePagarRetorno>(x => x.Id.Equals(id) && x.Processado == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<DePagarRetorno> PorIdsDePagar(IEnumerable<string> idsDePagar)
        {
            // Materialized once here, so the lambda tests membership against this fixed list
            // rather than re-reading the source sequence.
            var lista = idsDePagar.ToListEmptyWhenNull();
            return new DirectSpecification<DePagarRetorno>(x => lista.Contains(x.IdDePagar));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<DePagarRetorno> PorEmpresa(this ISpecification<DePagarRetorno> specification, ObjectId empresaId)
        {
            // The original specification is kept intact; the result matches only records
            // satisfying both it and the company check.
            return new AndSpecification<DePagarRetorno>(specification, new DirectSpecification<DePagarRetorno>(x => x.EmpresaReferencia.Equals(empresaId)));
        }
    }
}
