/*
 * Supplies one query filter for CartaCorrecao records that match both a given movimentação
 * ObjectId and a given active flag.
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
    public static class CartaCorrecaoSpecifications
    {
        [SuppressMessage("ReSharper", "AccessToModifiedClosureInCtor")]
        public static ISpecification<CartaCorrecao> AtivoPorMovimentacao(bool ativo, ObjectId idMovimentacao)
        {
            // Passing ativo false selects the inactive records of that movimentação. This filter
            // cannot ignore the flag.
            return new DirectSpecification<CartaCorrecao>(x => x.MovimentacaoReferencia.Equals(idMovimentacao) && x.Ativo == ativo);
        }
    }
}
