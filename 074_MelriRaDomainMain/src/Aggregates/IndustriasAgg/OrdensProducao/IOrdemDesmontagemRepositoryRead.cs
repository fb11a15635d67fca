/*
 * Read repository for OrdemDesmontagem that also looks up ProdutoEmpresa entries for a batch of
 * product ObjectIds.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    using System.Collections.Generic;
    using CadastrosAgg.ProdutosServicos.Produtos;
    using Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;
    
    public interface IOrdemDesmontagemRepositoryRead : IRepositoryRead<OrdemDesmontagem>
    {
        IEnumerable<ProdutoEmpresa> ObterProdutosEmpresa(IEnumerable<ObjectId> produtosIds);
    }
}
