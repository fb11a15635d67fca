/*
 * Holds one grid row (a line/column pair tied to a stock reference) with its quantity and optional
 * barcode, used as an element of an ItemCotacao's grid, where the item checks that the rows'
 * quantities add up to its own quantity.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    /// <summary>
    /// Linha da grade (estoque) de um <see cref="ItemCotacao"/>.
    /// </summary>
    public class GradeItemCotacao
    {
        public GradeItemCotacao(ObjectId estoqueReferencia, string linha, string coluna,
            decimal quantidade, string codigoBarras = null)
        {
            // Zero is allowed and only negative quantities are rejected; the parameterless
            // constructor below skips this check.
            AssertionConcern.AssertArgumentTrue(quantidade >= 0,
                $"A quantidade da grade {linha}/{coluna} não pode ser negativa.");

            EstoqueReferencia = estoqueReferencia;
            Linha = linha;
            Coluna = coluna;
            Quantidade = quantidade;
            CodigoBarras = codigoBarras;
        }

        /// <summary>
        /// Leaves every property at its default and runs no validation.
        /// </summary>
        public GradeItemCotacao()
        {
        }

        /// <summary>Id do estoque (combinação linha/coluna).</summary>
        public virtual ObjectId EstoqueReferencia { get; protected set; }

        public virtual string Linha { get; protected set; }

        public virtual string Coluna { get; protected set; }

        public virtual decimal Quantidade { get; protected set; }

        public virtual string CodigoBarras { get; protected set; }

        /// <summary>Descrição de exibição "linha coluna".</summary>
        public virtual string ToDescricao() => $"{Linha} {Coluna}";
    }
}
