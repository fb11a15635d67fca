/*
 * Converts ProdutoServico records into ProdutoServicoEmpresaConversao objects and wraps them in a
 * ProdutoServicoEmpresaListaConversao. Each item is typed as a product with normal classification
 * whatever the source says. ProjectModelAsConversao puts a new instance in the static
 * _produtoServicoEmpresaConversao, and the five Setar helpers then copy source fields into that
 * instance. The helpers take no conversion parameter, so they only work after that assignment, and
 * concurrent calls would share the field.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Enums;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.IxdeTor.Objects;
using System;
using System.Collections.Generic;

namespace TalriBex.FrameworkSmall.Projections.ProdutosEServicosEmpresa
{
    public static class ProdutoEServicoEmpresaProjection
    {
        /// <summary>
        /// The item under construction; it is replaced for each product and read by every Setar
        /// helper.
        /// </summary>
        private static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;

        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoServico> produtosServicos)
        {
            var produtosServicosEmpresa = new List<ProdutoServicoEmpresaConversao>();

            // The whole list is built before the wrapper receives it, so an exception from any
            // item leaves no partial result.
            foreach (var produtoServico in produtosServicos)
                produtosServicosEmpresa.Add(produtoServico.ProjectModelAsConversao());

            var produtoServicoEmpresaLista = new ProdutoServicoEmpresaListaConversao();

            produtoServicoEmpresaLista.AdicionarProdutosServicosEmpresa(produtosServicosEmpresa);

            return produtoServicoEmpresaLista;
        }

        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoServico produtoServico)
        {
            try
            { 
                // Every item is marked as a product with normal classification, and no
                // ProdutoServico value changes this.
                var tipoProduto = new TipoProdutoEServico();
                tipoProduto.SetarTipoProduto(true);

                var classificacao = new ClassificacaoProduto();
                classificacao.SetarClassificacaoNormal(true);

                _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(tipoProduto, classificacao);

                SetarProdutoServico(produtoServico);
                SetarProdutoServicoEmpresa(produtoServico);
                SetarProduto(produtoServico);
                SetarProdutoEmpresa(produtoServico);
                SetarEstoque(produtoServico);

                return _produtoServicoEmpresaConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(produtoServico);
                // The source object is logged first; the new exception carries the original
                // message plus the product Id, along with the original's InnerException.
                throw new Exception($"{ex.Message} - Id Produto e Serviço Empresa - {produtoServico.Id}", ex.InnerException);
            }
        }

        private static void SetarEstoque(ProdutoServico produtoServico)
        {
            // Stock takes the source Quantidade and QuantidadeMinima, with zero as the middle
            // argument.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(
                produtoServico.Quantidade, 
                0,
                produtoServico.QuantidadeMinima);
        }

        private static void SetarProdutoServicoEmpresa(ProdutoServico produtoEServico)
        {
            // Apart from the Id, NCM, federal tax id, sale and cost prices and commission
            // percentage, every numeric argument here is fixed at zero.
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(
                produtoEServico.Id, 
                produtoEServico.Ncm, 
                produtoEServico.IdTributacaoFederal,
                produtoEServico.PrecoVenda, 
                produtoEServico.PrecoCusto, 
                0,
                0, 
                0, 
                0, 
                produtoEServico.PercentualComissao, 
                0);
        }

        private static void SetarProdutoServico(ProdutoServico produtoEServico)
        {
            // Iat and Ippt are passed by enum name through GetNameEnum; the empty strings, the
            // zero and the true are constants, not source data.
            _produtoServicoEmpresaConversao.SetarProdutoEServico(
                produtoEServico.Id,
                produtoEServico.DataInclusao, 
                produtoEServico.Ativo, 
                produtoEServico.Descricao,
                string.Empty,
                produtoEServico.CodigoInterno, 
                0, 
                produtoEServico.TipoDoItem, 
                true, 
                produtoEServico.Observacao, 
                produtoEServico.Iat.GetNameEnum(), 
                produtoEServico.Ippt.GetNameEnum(), 
                string.Empty, 
                produtoEServico.IdSubGrupo, 
                produtoEServico.IdUnidadeMedida);
        }

        private static void SetarProduto(ProdutoServico produtoEServico)
        {
            // An empty byte array, false and two zeros are passed as constants next to the
            // barcode, weights and Pesavel flag.
            _produtoServicoEmpresaConversao.SetarProduto(
                produtoEServico.Id, 
                produtoEServico.CodigoBarra,
                new byte[] { },
                produtoEServico.PesoBruto,
                produtoEServico.PesoLiquido,
                produtoEServico.Pesavel,
                false,
                0,
                0);
        }

        private static void SetarProdutoEmpresa(ProdutoServico produtoEServico)
        {
            // The trailing false is fixed; location, CEST, state tax id and FCI come from the
            // source.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresa(
                produtoEServico.Id, 
                produtoEServico.Localizacao, 
                produtoEServico.Cest, 
                produtoEServico.IdTributacaoEstadual, 
                produtoEServico.Fci,
                false);
        }
    }
}
