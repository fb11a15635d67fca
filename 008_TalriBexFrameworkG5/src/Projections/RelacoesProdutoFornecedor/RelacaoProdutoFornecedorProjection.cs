/*
 * Converts supplier-product relations into conversion items, keeping only relations whose person
 * and company product both have entries in the InformacaoPropriedade lookups. The public list
 * method filters first and then projects each remaining relation through the private per-item
 * method. That method fills the item through SetarItemRelacaoProdutoFornecedor and, on failure,
 * logs the source relation and rethrows with its Id added.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.RelacoesProdutoFornecedor
{
    public static class RelacaoProdutoFornecedorProjection
    {
        public static IEnumerable<ItemRelacaoProdutoFornecedorConversao> ProjectListModelAsConversao(this IEnumerable<RelacaoProdutoPessoa> relacoesProdutoFornecedor)
        {
            // Where and Select are deferred, so the filtering and the conversion run only when the
            // caller enumerates, and they run again on each enumeration.
            return relacoesProdutoFornecedor
                .Where(r => InformacaoPropriedade.Pessoas[r.PessoaId].Any() &&
                            InformacaoPropriedade.ProdutosServicosEmpresa[r.ProdutoEServicoId].Any())
                .Select(ProjectModelAsConversao);
        }

        private static ItemRelacaoProdutoFornecedorConversao ProjectModelAsConversao(this RelacaoProdutoPessoa relacaoProdutoPessoa)
        {
            try
            {
                var itemRelacaoProdutoFornecedor = new ItemRelacaoProdutoFornecedorConversao();
                // Cfop may be null: the null-conditional passes a null code instead of throwing.
                itemRelacaoProdutoFornecedor.SetarItemRelacaoProdutoFornecedor(relacaoProdutoPessoa.CodigoProdutoFornecedor,
                    relacaoProdutoPessoa.PessoaId,
                    relacaoProdutoPessoa.ProdutoEServicoId,
                    relacaoProdutoPessoa.FatorConversaoId,
                    relacaoProdutoPessoa.Cfop?.Codigo);
                return itemRelacaoProdutoFornecedor;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(relacaoProdutoPessoa);
                // The relation Id is appended to the message, and ex.InnerException is passed on
                // as the inner exception.
                throw new Exception($"{ex.Message} - Id Relação Produto/Fornecedor - {relacaoProdutoPessoa.Id}", ex.InnerException);
            }
        }
    }
}
