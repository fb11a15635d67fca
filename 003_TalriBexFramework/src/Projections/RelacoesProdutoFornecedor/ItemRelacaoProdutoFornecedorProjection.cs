/*
 * Converts an ItemRelacaoProdutoFornecedorConversao into the domain
 * ItemRelacaoProdutoServicoEmpresaFornecedor. It builds a persistence object from the supplier
 * code and four references, each turned by its own Morfar extension, then converts that object
 * with To<,>. Any failure is logged with the input and rethrown with the supplier code appended.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.Framework.Projections.FatoresConversao;
using TalriBex.Framework.Projections.OperacoesFiscais;
using TalriBex.Framework.Projections.Pessoas;
using TalriBex.Framework.Projections.ProdutosEServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using System;

namespace TalriBex.Framework.Projections.RelacoesProdutoFornecedor
{
    public static class ItemRelacaoProdutoFornecedorProjection
    {
        public static ItemRelacaoProdutoServicoEmpresaFornecedor RetornaObjetoRelacaoProdutoFornecedor(this ItemRelacaoProdutoFornecedorConversao relacaoProdutoFornecedor)
        {
            try
            {
                return new ItemRelacaoProdutoServicoEmpresaFornecedorPersistencia(
                    relacaoProdutoFornecedor.CodigoFornecedor,
                    relacaoProdutoFornecedor.FornecedorReferencia.Morfar(),
                    relacaoProdutoFornecedor.ProdutoServicoEmpresaReferencia.Morfar(),
                    relacaoProdutoFornecedor.FatorConversaoReferencia.Morfar(),
                    relacaoProdutoFornecedor.OperacaoFiscalReferencia.Morfar())
                    .To<ItemRelacaoProdutoServicoEmpresaFornecedorPersistencia, ItemRelacaoProdutoServicoEmpresaFornecedor>();
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(relacaoProdutoFornecedor);
                // The new exception joins the caught message with the supplier code, e.g. "X -
                // Relação Produto Fornecedor - 123". Its inner exception is the caught exception's
                // InnerException, not the caught exception itself.
                throw new Exception($"{ex.Message} - Relação Produto Fornecedor - {relacaoProdutoFornecedor.CodigoFornecedor}", ex.InnerException);
            }
        }
    }
}
