/*
 * Read repository for OrdemProducao that also looks up ProdutoServicoEmpresa entries for a batch
 * of product ObjectIds.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    using System.Collections.Generic;
    using CadastrosAgg.ProdutosServicos;
    using Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;

    public interface IOrdemProducaoRepositoryRead : IRepositoryRead<OrdemProducao>
    {
        IEnumerable<ProdutoServicoEmpresa> ObterProdutosEmpresa(IEnumerable<ObjectId> produtosIds);
    }
}
