/*
 * Read queries linking suppliers to company products: lookups by supplier with sets of codes, or
 * by supplier plus a product reference, a per-supplier listing, and the reverse lookup of Pessoa
 * records for one product.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Filters;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    public interface IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead
    {
        /// <summary>
        /// Takes sequences of EAN and product codes, so several candidate codes can be matched in
        /// one call.
        /// </summary>
        RelacaoProdutoFornecedor Get(string fornecedorReferencia, IEnumerable<string> cEan, IEnumerable<string> cProd);
        RelacaoProdutoFornecedor Get(string fornecedorReferencia, string produtoServicoEmpresaReferencia);
        List<ItemRelacaoProdutoServicoEmpresaFornecedor> GetPorFornecedor(string fornecedorReferencia);
        /// <summary>
        /// This Get overload takes one string, so it is chosen by arity; it returns Pessoa records
        /// instead of one RelacaoProdutoFornecedor.
        /// </summary>
        IEnumerable<Pessoa> Get(string produtoServicoEmpresaReferencia);
    }
}
