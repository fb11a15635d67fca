/*
 * Builds query filters over Conta. The two extension methods AND an existing specification with a
 * type test first, so accounts of other subclasses simply don't match instead of failing the cast.
 * PorIds is a standalone filter that matches any account whose id is in the given set.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public static class ContaSpecification
    {
        public static ISpecification<Conta> PorNumeroConta(this ISpecification<Conta> specification, string numeroConta)
        {
            return new AndSpecification<Conta>(specification,
                   new DirectSpecification<Conta>(x => x is Agencia && ((Agencia)x).NumeroConta.Equals(numeroConta)));
        }

        public static ISpecification<Conta> PorCodigoCedente(this ISpecification<Conta> specification, string codigoCedente)
        {
            return new AndSpecification<Conta>(specification,
                   new DirectSpecification<Conta>(x => x is AgenciaBoleto && ((AgenciaBoleto)x).CodigoCedente.Equals(codigoCedente)));
        }

        public static ISpecification<Conta> PorIds(IEnumerable<string> contasReferencia)
        {
            // Parses every id once, before the filter is built: a malformed string throws here,
            // and ToList keeps the lambda from parsing again for each entity.
            var idsConvertidos = contasReferencia.Select(ObjectId.Parse).ToList();

            return new DirectSpecification<Conta>(x => idsConvertidos.Contains(x.Id));
        }
    }
}
