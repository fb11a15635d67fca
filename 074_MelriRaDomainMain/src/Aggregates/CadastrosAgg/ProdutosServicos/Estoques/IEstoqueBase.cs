/*
 * Describes a stock root by its ObjectId and its IItemEstoque items, and gives callers getters
 * only, so any change to the items goes through the implementation.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Filters;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public interface IEstoqueBase
    {
        ObjectId Id { get; }
        IEnumerable<IItemEstoque> Itens { get; }
    }
}
