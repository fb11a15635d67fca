/*
 * Extends the accumulated product/service history with product-specific references and a barcode.
 * Callers set the product id with ComProdutoReferencia and then call ComProduto to copy that
 * product's description, internal code, barcode and unit symbol. Both methods change the instance
 * and return it, so the calls can be chained in that order.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class HistoricoEstoqueAcumuladoProduto : HistoricoAcumuladoProdutoServico
    {
        public virtual ObjectId EstoqueReferencia { get; }
        public virtual string CodigoBarras { get; private set; }
        public virtual ObjectId ProdutoReferencia { get; private set; }
        public virtual decimal PrecoUnitario { get; }

        /// <summary>
        /// This must run before ComProduto, because ComProduto matches on ProdutoReferencia.
        /// </summary>
        public virtual HistoricoEstoqueAcumuladoProduto ComProdutoReferencia(ObjectId produtoReferencia)
        {
            this.ProdutoReferencia = produtoReferencia;
            return this;
        }

        public virtual HistoricoEstoqueAcumuladoProduto ComProduto(IEnumerable<Produto> produtos)
        {
            var produto = produtos.FirstOrDefault(a => a.Id.Equals(this.ProdutoReferencia));

            // The description is stored only after RemoverCaracteresNaoImprimiveis processes it,
            // while the other fields are copied as they are.
            this.Descricao = HelperString.RemoverCaracteresNaoImprimiveis(produto.Descricao);
            this.CodigoInterno = produto.CodigoInterno;
            this.CodigoBarras = produto.CodigoBarras;
            this.UnidadeMedida = produto.UnidadeMedida.Sigla;

            return this;
        }
    }
}
