using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Enums.ProdutosServicos;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using System;
using System.Collections.Generic;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class ProdutoEServicoEmpresaProjection
    {
        #region [ Variáveis ]

        /// <summary>
        /// Shared static state, as in the person projection: conversions must not run concurrently.
        /// </summary>
        private static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;

        #endregion [ Variáveis ]

        #region [ Métodos Auxiliares ]

        /// <summary>
        /// Métodos que projeta os dados para a lista de produtos/serviços da empresa para a conversão
        /// </summary>
        /// <param name="produtosServicos">Produto e Serviço recebido do sistema externo</param>
        /// <returns>Retorna os produtos e serviços da empresa com o objeto de conversão</returns>
        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoServico> produtosServicos)
        {
            // One failing product rethrows and aborts the whole list, so no partial list is
            // returned.
            var produtoServocoEmpresaLista = new List<ProdutoServicoEmpresaConversao>();

            foreach (var produtoServico in produtosServicos)
            {
                produtoServocoEmpresaLista.Add(ProjectModelAsConversao(produtoServico));
            }

            var produtoServicoEmpresaListaConversao = new ProdutoServicoEmpresaListaConversao();
            produtoServicoEmpresaListaConversao.AdicionarProdutosServicosEmpresa(produtoServocoEmpresaLista);

            return produtoServicoEmpresaListaConversao;
        }

        #endregion [ Métodos Auxiliares ]

        #region [ Métodos Principais ]

        /// <summary>
        /// Métodos que projeta os dados para a entidade produto/serviço da empresa para a conversão
        /// </summary>
        /// <param name="produtoServico">Produto e Serviço de uma empresa recebido do sistema externo</param>
        /// <returns>Retorna os produtos e serviços da empresa com o objeto de conversão</returns>
        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoServico produtoServico)
        {
            try
            {
                // Every imported item is typed as a product with normal classification, since the
                // source carries no service or kit distinction.
                var tipoProdutoEServico = new TipoProdutoEServico();
                tipoProdutoEServico.SetarTipoProduto(true);

                var classificacaoProduto = new ClassificacaoProduto();
                classificacaoProduto.SetarClassificacaoNormal(true);

                // The setters below all write into this shared instance, so it must be created
                // before they run.
                _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(tipoProdutoEServico, classificacaoProduto);

                SetarProdutoServico(produtoServico);

                SetarProdutoServicoEmpresa(produtoServico);

                SetarProduto(produtoServico);

                SetarProdutoEmpresa(produtoServico);
              
                SetarEstoque(produtoServico);

                return _produtoServicoEmpresaConversao;
            }
            catch(Exception ex)
            {
                // The product is logged before rethrowing with its Id appended, so the failing
                // record can be found.
                ErrorInfo.GerarLog(produtoServico);

                throw new Exception($"{ex.Message} - Id Produto e Serviço Empresa - {produtoServico.Id}", ex.InnerException);
            }
        }


        /// <summary>
        /// Métodos que projeta os dados da ProdutoServico para a ProdutoServicoEconversao
        /// </summary>
        /// <param name="produtoServico">Objeto recebido do sistema externo</param>
        private static void SetarEstoque(ProdutoServico produtoServico)
        {
            // Maps current, maximum and minimum stock into the normal stock bucket only.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(produtoServico.Quantidade,produtoServico.QuantidadeMaxima, produtoServico.QuantidadeMinima);
        }

        /// <summary>
        /// Métodos que projeta os dados da ProdutoServico para a ProdutoServicoEmpresaConversao
        /// </summary>
        /// <param name="produtoEServico">Objeto recebido do sistema externo</param>
        private static void SetarProdutoServicoEmpresa(ProdutoServico produtoEServico)
        {
            // IdTributacaoFederal is read here after the federal tax projection may have replaced
            // it with the merged sequential id, so that projection has to run first for the link
            // to point at the merged entry.
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(produtoEServico.Id, produtoEServico.Ncm, produtoEServico.IdTributacaoFederal, 
            produtoEServico.PrecoVenda, produtoEServico.PrecoCusto, produtoEServico.CustoMedio, 0, 0 ,produtoEServico.PercentualLimiteDesconto, produtoEServico.PercentualComissao, 0);                       
        }


        /// <summary>
        /// Métodos que projeta os dados da ProdutoServico para a ProdutoServicoConversao
        /// </summary>
        /// <param name="produtoEServico">Objeto recebido do sistema externo</param>
        private static void SetarProdutoServico(ProdutoServico produtoEServico)
        {
            _produtoServicoEmpresaConversao.SetarProdutoEServico(produtoEServico.Id, produtoEServico.DataInclusao, produtoEServico.Ativo,
            produtoEServico.Descricao, produtoEServico.Caracteristica, produtoEServico.CodigoInterno, 0, produtoEServico.TipoDoItem, true,
            produtoEServico.Observacao, produtoEServico.Iat.GetNameEnum(), produtoEServico.Ippt.GetNameEnum(), string.Empty,
            produtoEServico.IdSubGrupo, produtoEServico.IdUnidadeMedida);
        }

        /// <summary>
        /// Métodos que projeta os dados da ProdutoServico para a ProdutoConversao
        /// </summary>
        /// <param name="produtoEServico">Objeto recebido do sistema externo</param>
        private static void SetarProduto(ProdutoServico produtoEServico)
        {
            // No image is exported, so an empty byte array is passed; expiry is enabled only when
            // TipoValidade is Sim.
            _produtoServicoEmpresaConversao.SetarProduto(produtoEServico.Id, produtoEServico.CodigoBarra, new byte[0], produtoEServico.PesoBruto, produtoEServico.PesoLiquido, 
             produtoEServico.Pesavel, produtoEServico.TipoValidade == ServicesNorronor.Types.TipoValidade.Sim, produtoEServico.DiasValidade, 0);          
        }

        /// <summary>
        /// Métodos que projeta os dados da ProdutoServico para a ProdutoEmpresaConversao
        /// </summary>
        /// <param name="produtoEServico">Objeto recebido do sistema externo</param>
        private static void SetarProdutoEmpresa(ProdutoServico produtoEServico)
        {
            // Links the product to the state tax rule by the source IdTributacaoEstadual.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresa(produtoEServico.Id,string.Empty, produtoEServico.Cest, produtoEServico.IdTributacaoEstadual, 
                string.Empty, false);
        }

        #endregion [ Métodos Principais ]
    }
}
