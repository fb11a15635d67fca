/*
 * Exposes the stock movement, the product reference and the quantities to effect for a
 * production-order item. IEstoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueProducao consumes
 * items through this view.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    using System.Collections.Generic;
    using CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
    using CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using Infrastructure.Crosscutting.ValueObject.IndustriasVO.OrdensProducao;
    using MongoDB.Bson;

    public interface IItemEstoqueFisicoOrdemProducao
    {
        EstoqueMovimentacao Estoque { get; }

        ObjectId ProdutoReferencia { get; }

        IEnumerable<EstoqueQuantidadeOrdemProducao> ObterQuantidadesEfetivar();
    }
}
