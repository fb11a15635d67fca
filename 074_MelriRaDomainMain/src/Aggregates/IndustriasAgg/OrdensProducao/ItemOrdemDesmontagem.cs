/*
 * Wraps an order item built from an IItemEstoqueOrdemProducao and a set of stock movements,
 * keeping the product reference, the movement the item's stock selects, and that item for
 * description and unit lookups.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    public class ItemOrdemDesmontagem
    {
        private readonly IItemEstoqueOrdemProducao _itemEstoqueOrdemProducao;

        public virtual ObjectId ProdutoReferencia { get; protected set; }
        public virtual EstoqueMovimentacao EstoqueUtilizado { get; }
        /// <summary>
        /// Both text properties read through the stored item, so an instance from the parameterless
        /// constructor returns empty strings.
        /// </summary>
        public virtual string ProdutoDescricao => _itemEstoqueOrdemProducao?.ProdutoDescricao ?? string.Empty;
        public virtual string UnidadeMedida => _itemEstoqueOrdemProducao?.UnidadeMedida ?? string.Empty;
        public virtual string ToTextRelatorio => EstoqueUtilizado.ToTextRelatorio();

        public ItemOrdemDesmontagem(IItemEstoqueOrdemProducao itemEstoqueOrdemProducao, IEnumerable<EstoqueMovimentacao> estoques)
        {
            ProdutoReferencia = itemEstoqueOrdemProducao.ProdutoReferencia;
            // The item's Estoque decides which movement from the given set is used.
            EstoqueUtilizado = itemEstoqueOrdemProducao.Estoque.Criar(estoques);
            _itemEstoqueOrdemProducao = itemEstoqueOrdemProducao;
        }

        public ItemOrdemDesmontagem() { }
    }
}
