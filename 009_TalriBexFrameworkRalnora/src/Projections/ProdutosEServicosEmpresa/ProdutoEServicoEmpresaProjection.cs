/*
 * Converts each ProdutoServico into a ProdutoServicoEmpresaConversao and gathers the results into
 * a ProdutoServicoEmpresaListaConversao. ProjectModelAsConversao creates the target object in a
 * static field and then calls the Setar helpers, which all write into that same field. The helpers
 * therefore only work after that object is created, and only within the pass for one item. Shared
 * product/service data and company data are always set. Product, company-product and stock data
 * are set only when TipoProdutoServico.Produto is true, service data only when Servico is true,
 * and one item can receive both. Values the source lacks are filled with fixed zeros, empty
 * strings or flags.
 */
namespace TalriBex.FrameworkRalnora.Projections.ProdutosEServicosEmpresa
{
    using TalriBex.Framework.Errors;
    using TalriBex.Framework.Helpers;
    using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
    using TalriBex.Framework.Models.Util.ProdutosServicos;
    using TalriBex.ServiceRalnora.Objects.Estoques;
    using System;
    using System.Collections.Generic;

    public static class ProdutoEServicoEmpresaProjection
    {
        /// <summary>
        /// Holds the item being built. ProjectModelAsConversao replaces it for each source item,
        /// and every Setar helper reads it, so no helper may run before it is assigned.
        /// </summary>
        private static ProdutoServicoEmpresaConversao _produtoServicoEmpresaConversao;

        /// <summary>
        /// All items are converted before the list object is created, so one failing item throws
        /// out of this method and no list is returned. An empty input yields an empty list.
        /// </summary>
        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoServico> produtosServicos)
        {
            var produtosEServicosEmpresaConversao = new List<ProdutoServicoEmpresaConversao>();
            foreach (var produtoEServico in produtosServicos)
            {
                produtosEServicosEmpresaConversao.Add(produtoEServico.ProjectModelAsConversao());
            }

            var produtosServicosEmpresaLista = new ProdutoServicoEmpresaListaConversao();
            produtosServicosEmpresaLista.AdicionarProdutosServicosEmpresa(produtosEServicosEmpresaConversao);

            return produtosServicosEmpresaLista;
        }

        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoServico produtoServico)
        {
            try
            {
                var classificacaoProduto = new ClassificacaoProduto();
                // Every converted item gets the normal classification.
                classificacaoProduto.SetarClassificacaoNormal(true);
                _produtoServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(produtoServico.TipoProdutoServico, classificacaoProduto);

                SetarProdutoServico(produtoServico);
                SetarProdutoServicoEmpresa(produtoServico);

                // The Produto and Servico flags are checked independently. An item flagged as both
                // gets both sets of data, and an item flagged as neither gets only the shared data
                // set above.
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
            catch (Exception ex)
            {
                // Logs the source item, then rethrows with its Id appended to the message so the
                // failing record can be found. The new exception carries ex.InnerException as its
                // inner exception.
                ErrorInfo.GerarLog(produtoServico);
                throw new Exception($"{ex.Message} - Id Produto e Serviço Empresa - {produtoServico.Id}", ex.InnerException);
            }
        }

        private static void SetarEstoque(ProdutoServico produtoServico)
        {
            // Only the current quantity is carried over; maximum and minimum stock are set to 0.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(
                estoqueAtual: produtoServico.Quantidade,
                estoqueMaximo: 0,
                estoqueMinimo: 0
            );
        }

        private static void SetarProdutoServicoEmpresa(ProdutoServico produtoEServico)
        {
            // The source Id is also used as the company product id. Offer price, category,
            // preferred supplier and IPI addition are fixed at 0.
            _produtoServicoEmpresaConversao.SetarProdutoEServicoEmpresa(
                idProdutoEmpresa: produtoEServico.Id,
                ncm: produtoEServico.Ncm,
                idTributacaoFederal: produtoEServico.IdTributacaoFederal,
                preco: produtoEServico.PrecoVenda,
                precoCusto: produtoEServico.PrecoCusto,
                precoOferta: 0,
                idCategoria: 0,
                idFornecedorPreferencial: 0,
                percentualIpiAdicao: 0,
                percentualComissao: produtoEServico.PercentualComissao,
                idSubGrupo: produtoEServico.IdSubGrupo
            );
        }

        private static void SetarProdutoServico(ProdutoServico produtoEServico)
        {
            // Iat and Ippt are passed as their enum names through GetNameEnum. The photo code is
            // 0, barcode reading is always accepted and cListServ is left empty.
            _produtoServicoEmpresaConversao.SetarProdutoEServico(
                Id: produtoEServico.Id,
                dataInclusao: produtoEServico.DataInclusao,
                ativo: produtoEServico.Ativo,
                descricao: produtoEServico.Descricao,
                caracteristica: produtoEServico.Caracteristica,
                codigoInterno: produtoEServico.CodigoInterno,
                codigoInternoFoto: 0,
                tipoItem: produtoEServico.TipoDoItem,
                aceitarLeitorCodigoBarra: true,
                observacao: produtoEServico.Observacao,
                iat: produtoEServico.Iat.GetNameEnum(),
                ippt: produtoEServico.Ippt.GetNameEnum(),
                cListServ: string.Empty,
                idSubGrupo: produtoEServico.IdSubGrupo,
                idUnidadeMedida: produtoEServico.IdUnidadeMedida
            );
        }

        private static void SetarProduto(ProdutoServico produtoEServico)
        {
            // The image is an empty byte array, entry into stock without a barcode reader is
            // disabled, and both chart-of-account ids are 0.
            _produtoServicoEmpresaConversao.SetarProduto(
                Id: produtoEServico.Id,
                codigoBarra: produtoEServico.CodigoBarra,
                imagem: new byte[0],
                pesoBruto: produtoEServico.PesoBruto,
                pesoLiquido: produtoEServico.PesoLiquido,
                pesavel: produtoEServico.Pesavel,
                permitirEntradaEstoqueSemLeitorCodigoBarras: false,
                idPlanoContaEntrada: 0,
                idPlanoContaSaida: 0
            );
        }

        private static void SetarProdutoEmpresa(ProdutoServico produtoEServico)
        {
            // No supplier product code is carried over, and enviarParaBalanca is always false.
            _produtoServicoEmpresaConversao.SetarProdutoEmpresa(
                idProdutoEmpresa: produtoEServico.Id,
                codigoProdutoFornecedor: string.Empty,
                cest: produtoEServico.Cest,
                idTributacaoEstadual: produtoEServico.IdTributacaoEstadual,
                percentualFCI: produtoEServico.Fci,
                enviarParaBalanca: false
            );
        }

        private static void SetarServico(ProdutoServico produtoEServico)
        {
            // Only the activity code comes from the source for the service part.
            _produtoServicoEmpresaConversao.SetarServico(codigoAtividade: produtoEServico.CodigoAtividade);
        }

        private static void SetarServicoEmpresa()
        {
            // The company service data carries no source values: the ISSQN municipality code and
            // the serial number are both 0.
            _produtoServicoEmpresaConversao.SetarServicoEmpresa(codigoMunicipioIncidenciaIssqn: 0, numeroSerie: 0);
        }
    }
}
