/*
 * Converts source ProdutoServico records into ProdutoServicoEmpresaConversao objects and collects
 * them in one ProdutoServicoEmpresaListaConversao. Each item is built in the static field
 * _produtoServicoEmpresaConversao, and the Setar helpers fill it in place. The common
 * product/service sections are filled first. The product sections (including stock) and the
 * service sections follow only when the matching TipoProdutoServico flag is set. A failure is
 * logged with the source item and rethrown with its Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.Framework.Errors;

namespace TalriBex.FrameworkSic.Projections
{
    public static class ProdutoEServicoEmpresaProjection
    {
        static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;
        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoServico> produtosServicos)
        {
            // ToList converts every item before the list object is created, so one failing item
            // prevents the whole list from being built.
            var produtosServicosEmpresaConversao = produtosServicos.Select(ProjectModelAsConversao).ToList();
            var produtosServicosEmpresaListaConversao = new ProdutoServicoEmpresaListaConversao();
            produtosServicosEmpresaListaConversao.AdicionarProdutosServicosEmpresa(produtosServicosEmpresaConversao);
            return produtosServicosEmpresaListaConversao;
        }
        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoServico produtoServico)
        {
            try
            {
                var classificacaoProdutoProperties = new ClassificacaoProduto();
                // Every item gets the normal classification, whatever its source data.
                classificacaoProdutoProperties.SetarClassificacaoNormal(true);
                // Must be assigned before the Setar helpers, which all write into this field.
                _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(produtoServico.TipoProdutoServico, classificacaoProdutoProperties);

                SetarProdutoServico(produtoServico);
                SetarProdutoServicoEmpresa(produtoServico);

                // Product and service flags are checked independently, so an item flagged as both
                // gets both sets of sections.
                if (produtoServico.TipoProdutoServico.Produto)
                {
                    SetarProduto(produtoServico);
                    SetarProdutoEmpresa(produtoServico);
                    SetarEstoque(produtoServico);
                }

                if (produtoServico.TipoProdutoServico.Servico)
                {
                    SetarServico(produtoServico);
                    SetarServicoEmpresa();
                }

                return _produtoServicoEmpresaConversao;
            }
            catch (Exception exc)
            {
                ErrorInfo.GerarLog(produtoServico);
                // Appends the item's Id to the message, and passes the caught exception's
                // InnerException as the new inner exception.
                throw new Exception($"{exc.Message} - Id Produto e Serviço Empresa - {produtoServico.Id}", exc.InnerException);
            }
        }
        private static void SetarEstoque(ProdutoServico produtoServico)
        {
            // Quantidade becomes the normal stock; the two other stock values are 0.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(produtoServico.Quantidade, 0, 0);
        }
        private static void SetarProdutoServicoEmpresa(ProdutoServico produtoeServico)
        {
            // Only Id, Ncm, sale and cost prices and subgroup are mapped; the six numeric slots in
            // between are 0.
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(produtoeServico.Id, produtoeServico.Ncm, 0, produtoeServico.PrecoVenda, produtoeServico.PrecoCusto, 0, 0, 0, 0, 0, produtoeServico.IdSubGrupo);
        }
        private static void SetarProdutoServico(ProdutoServico produtoServico)
        {
            // DateTime.Now stamps the time of conversion, so converting the same item twice gives
            // different values. "Truncamento", "Terceiro" and the true flag are fixed for every
            // item.
            _produtoServicoEmpresaConversao.SetarProdutoEServico(produtoServico.Id, DateTime.Now, produtoServico.Ativo, produtoServico.Descricao, produtoServico.Caracteristica, produtoServico.CodigoInterno, 0, produtoServico.TipoDoItem, true, produtoServico.Observacao, "Truncamento", "Terceiro", string.Empty, produtoServico.IdSubGrupo, produtoServico.IdUnidadeMedida);
        }
        private static void SetarProduto(ProdutoServico produtoServico)
        {
            // The byte argument is always an empty array, and the flag after Pesavel is false with
            // a 0 after it.
            _produtoServicoEmpresaConversao.SetarProduto(produtoServico.Id, produtoServico.CodigoBarra, new byte[0], produtoServico.PesoBruto, produtoServico.PesoLiquido, produtoServico.Pesavel, false, 0, produtoServico.IdMarca);
        }
        private static void SetarProdutoEmpresa(ProdutoServico produtoServico)
        {
            // The second argument is always empty; Cest, the state taxation id and Fci come from
            // the source.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresa(produtoServico.Id, string.Empty , produtoServico.Cest, produtoServico.IdTributacaoEstadual, produtoServico.Fci, false);
        }
        private static void SetarServico(ProdutoServico produtoServico)
        {
            _produtoServicoEmpresaConversao.SetarServico(produtoServico.CodigoAtividade);
        }
        private static void SetarServicoEmpresa()
        {
            // The service company section carries no source data: both values are 0.
            _produtoServicoEmpresaConversao.SetarServicoEmpresa(0,0);
        }
    }
}
