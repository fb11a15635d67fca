/*
 * Turns supplier-product relations into ItemRelacaoProdutoFornecedorConversao items. Only
 * relations whose supplier and product both resolve through InformacaoPropriedade are kept. The
 * filter and the projection are deferred LINQ, so the lookups, the conversion and any exception
 * happen when the result is enumerated, not when the method is called.
 */
namespace TalriBex.FrameworkRalnora.Projections.RelacoesProdutoFornecedor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
    using TalriBex.Framework.Services.Dados;
    using TalriBex.ServiceRalnora.Objects.Estoques;
    using TalriBex.Framework.Errors;

    public static class RelacaoProdutoFornecedorProjection
    {
        public static IEnumerable<ItemRelacaoProdutoFornecedorConversao> ProjectListModelAsConversao(this IEnumerable<RelacaoProdutoFornecedor> relacoesProdutoFornecedor)
        {
            // Reads InformacaoPropriedade.Pessoas and ProdutosServicosEmpresa, so both must be
            // filled before the result is enumerated. A relation that yields no entries in either
            // lookup is skipped silently.
            return relacoesProdutoFornecedor
                .Where(r => InformacaoPropriedade.Pessoas[r.IdFornecedor].Any() && InformacaoPropriedade.ProdutosServicosEmpresa[r.IdProduto].Any())
                .Select(ProjectModelAsConversao);
        }

        /// <summary>
        /// Copies the supplier's product code, the supplier id and the product id; the IPI
        /// pass-through percentage and fine taxation are fixed at 0. On failure it logs the
        /// relation and rethrows with the relation Id in the message.
        /// </summary>
        private static ItemRelacaoProdutoFornecedorConversao ProjectModelAsConversao(this RelacaoProdutoFornecedor relacaoProdutoFornecedor)
        {
            try
            {
                var itemRelacaoProdutoFornecedorConversao = new ItemRelacaoProdutoFornecedorConversao();
                itemRelacaoProdutoFornecedorConversao.SetarItemRelacaoProdutoFornecedor(
                    codigoProdutoFornecedor: relacaoProdutoFornecedor.CodigoProdutoFornecedor,
                    idPessoa: relacaoProdutoFornecedor.IdFornecedor,
                    idProdutoServico: relacaoProdutoFornecedor.IdProduto,
                    percentualIpiRepasse: 0,
                    tributacaoMulta: 0
                );
                return itemRelacaoProdutoFornecedorConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(relacaoProdutoFornecedor);
                throw new Exception($"{ex.Message} - Id Relação Produto/Fornecedor - {relacaoProdutoFornecedor.Id}", ex.InnerException);
            }
        }
    }
}
