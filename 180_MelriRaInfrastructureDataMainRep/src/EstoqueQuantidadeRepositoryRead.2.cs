/*
 * Looks up a stock quantity by stock reference in a map of ids to decimal amounts, as a helper for
 * the stock quantity read repository.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using System.Collections.Generic;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Infrastructure.Data.Core;
    using MongoDB.Bson;

    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        private static decimal ObterQuantidade(IDictionary<ObjectId, decimal> quantidades, ObjectId estoqueReferencia)
        {
            decimal quantidade;

            // A reference missing from the map gives decimal zero instead of throwing, so an
            // absent stock reads as empty quantity.
            return !quantidades.TryGetValue(estoqueReferencia, out quantidade) ? 
                decimal.Zero : 
                quantidade;
        }
    }
}
