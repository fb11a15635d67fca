/*
 * Read repository for EstoqueFisicoQuantidade that adds two specification-driven queries: one
 * returns quantities with the product filled in, the other returns internal movement records.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    using System.Collections.Generic;
    using Infrastructure.Data.Core.Interfaces;

    public interface IEstoqueFisicoQuantidadeRepositoryRead :
        IRepositoryRead<EstoqueFisicoQuantidade>
    {
        IEnumerable<EstoqueFisicoQuantidade> ObterEstoqueFisicoQuantidadeComProdutoPreenchido(
            ISpecification<EstoqueFisicoQuantidade> specification);

        /// <summary>
        /// Takes a specification over EstoqueFisicoMovimentacaoInterna rather than over the
        /// repository's own entity type.
        /// </summary>
        IEnumerable<EstoqueFisicoMovimentacaoInterna> ObterMovimentacaoInternaEstoqueFisicoPreenchido(
            ISpecification<EstoqueFisicoMovimentacaoInterna> specification);
    }
}
