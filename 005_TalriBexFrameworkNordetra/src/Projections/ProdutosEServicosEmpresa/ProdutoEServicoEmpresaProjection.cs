/*
 * Projects product and service records into one list conversion. Each record gets a fresh
 * conversion object in the static field _produtoServicoEmpresaConversao, and the private Setar
 * helpers fill that field in turn, so they only work after ProjectModelAsConversao has assigned
 * it. The common and company sections are filled for every record; product, company product and
 * stock sections only when the type flags a product, and service sections only when it flags a
 * service, so a record flagged as both gets all of them.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceNordetra.Objects.Estoques;

namespace TalriBex.FrameworkNordetra.Projections.ProdutosEServicosEmpresa
{
    public static class ProdutoEServicoEmpresaProjection
    {
        /// <summary>
        /// Holds the conversion being built for the record currently in ProjectModelAsConversao;
        /// every Setar helper reads it, and it is replaced at the start of each record.
        /// </summary>
        private static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;

        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoServico> produtosServicos)
        {
            var produtosEservicosEmpresaConversao = new List<ProdutoServicoEmpresaConversao>();

            foreach (var produtoServico in produtosServicos)
            {
                // Records are mapped in input order, each finished before the next one replaces
                // the shared field.
                produtosEservicosEmpresaConversao.Add(ProjectModelAsConversao(produtoServico));
            }

            var produtosServicosEmpresaListaConversao = new ProdutoServicoEmpresaListaConversao();
            produtosServicosEmpresaListaConversao.AdicionarProdutosServicosEmpresa(produtosEservicosEmpresaConversao);

            return produtosServicosEmpresaListaConversao;
        }

        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoServico produtoServico)
        {
            try
            {
                var classificacaoProduto = new ClassificacaoProduto();
                // Every record is classified as normal; no other classification is chosen here.
                classificacaoProduto.SetarClassificacaoNormal(true);

                _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(produtoServico.TipoProdutoServico, classificacaoProduto);

                SetarProdutoServico(produtoServico);
                SetarProdutoServicoEmpresa(produtoServico);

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
            catch (Exception e)
            {
                ErrorInfo.GerarLog(produtoServico);
                // On failure the record is logged and the new message ends with "- Id Produto e
                // Serviço Empresa - " plus the id; the inner exception passed on is the caught
                // exception's own inner one.
                throw new Exception($"{e.Message} - Id Produto e Serviço Empresa - {produtoServico.Id}", e.InnerException);
            }
        }

        private static void SetarEstoque(ProdutoServico produtoServico)
        {
            // Stock takes the record's quantity; the two other values are fixed at zero.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(produtoServico.Quantidade,0 ,0);
        }

        private static void SetarProdutoServicoEmpresa(ProdutoServico produtoEServico)
        {
            // Only id, NCM, sale price, cost price and subgroup id come from the record; every
            // other numeric argument is zero.
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(produtoEServico.Id, produtoEServico.Ncm, 0, produtoEServico.PrecoVenda,
                produtoEServico.PrecoCusto, 0, 0, 0, 0, 0, produtoEServico.IdSubGrupo);
        }

        private static void SetarProdutoServico(ProdutoServico produtoEServico)
        {
            _produtoServicoEmpresaConversao.SetarProdutoEServico(produtoEServico.Id, produtoEServico.DataInclusao,
                produtoEServico.Ativo, produtoEServico.Descricao, produtoEServico.Caracteristica, produtoEServico.CodigoInterno, 
                0, produtoEServico.TipoDoItem, true, produtoEServico.Observacao, produtoEServico.Iat.GetNameEnum(), produtoEServico.Ippt.GetNameEnum(),
                string.Empty, produtoEServico.IdSubGrupo, produtoEServico.IdUnidadeMedida);
        }

        private static void SetarProduto(ProdutoServico produtoEServico)
        {
            // Barcode and weights come from the record, an empty byte array is passed, and the
            // trailing flag and two numbers are fixed at false and zero.
            _produtoServicoEmpresaConversao.SetarProduto(produtoEServico.Id, produtoEServico.CodigoBarra, new byte[0], produtoEServico.PesoBruto,
                produtoEServico.PesoLiquido, produtoEServico.Pesavel, false, 0, 0);
        }

        private static void SetarProdutoEmpresa(ProdutoServico produtoEServico)
        {
            _produtoServicoEmpresaConversao.SetarProdutoEmpresa(produtoEServico.Id, String.Empty, produtoEServico.Cest,
                produtoEServico.IdTributacaoEstadual, produtoEServico.Fci, false);
        }

        private static void SetarServico(ProdutoServico produtoEServico)
        {
            _produtoServicoEmpresaConversao.SetarServico(produtoEServico.CodigoAtividade);
        }

        private static void SetarServicoEmpresa()
        {
            _produtoServicoEmpresaConversao.SetarServicoEmpresa(0, 0);
        }
    }
}
