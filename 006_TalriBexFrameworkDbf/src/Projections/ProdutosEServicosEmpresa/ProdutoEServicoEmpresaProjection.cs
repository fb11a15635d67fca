/*
 * Converts product records into one ProdutoServicoEmpresaListaConversao. Each record becomes a
 * ProdutoServicoEmpresaConversao filled in layers: company product data, general product and
 * service data, product data, optional medicine data, company-specific data and stock. It is
 * validated before it is returned. A non-empty RegistroMinisterioDaSaude alone decides both the
 * medicine classification and whether medicine data is set. A failing item is logged and rethrown
 * with its internal code.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ImpostosFederais.IcmsSt;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Lotes;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using TalriBex.Framework.Errors;

namespace TalriBex.FrameworkDbf.Projections.ProdutosEServicosEmpresa
{
    public static class ProdutoEServicoEmpresaProjection
    {
        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoEServicoCompleto> produtosServicos)
        {
            // ToList converts every item before the list object is created, so one failing item
            // aborts the whole list.
            var produtosServicosEmpresaModel = produtosServicos.Select(p => p.ProjectModelAsConversao()).ToList();

            var produtosServicosEmpresaConversao = new ProdutoServicoEmpresaListaConversao();
            produtosServicosEmpresaConversao.AdicionarProdutosServicosEmpresa(produtosServicosEmpresaModel);

            return produtosServicosEmpresaConversao;
        }

        private static ProdutoServicoEmpresaConversao ProjectModelAsConversao(this ProdutoEServicoCompleto produtoEServico)
        {
            try
            {
                var tipo = new TipoProdutoEServico();
                // Every item is typed as a product; none is converted as a service.
                tipo.SetarTipoProduto(true);

                var classificacao = new ClassificacaoProduto();
                // A null or empty health registry gives a normal product and anything else a
                // medicine. The same test below decides whether medicine data is set.
                if (produtoEServico.RegistroMinisterioDaSaude.IsNullOrEmpty())
                {
                    classificacao.SetarClassificacaoNormal(true);
                }
                else
                {
                    classificacao.SetarClassificacaoMedicamento(true);
                }

                var produtoEServicoEmpresaConversao = new ProdutoServicoEmpresaConversao(tipo, classificacao);
                

                // Values the source record does not supply, such as the tax group, IPI, taxable
                // unit and manufacturer, are passed as zero.
                produtoEServicoEmpresaConversao.SetarProdutoEServicoEmpresa(
                    id: produtoEServico.Id,
                    ncm: produtoEServico.Ncm,
                    idGrupoTributarioSimplesNacional: 0,
                    precoVenda: produtoEServico.PrecoVenda,
                    precoCusto: produtoEServico.PrecoCusto,
                    ipiTipoCalculo: 0m,
                    ipiEnquadramento: 0,
                    idUnidadeDeMedidaTributavel: 0,
                    fatorConversaoUnidadeMedidaTributavel: 0m,
                    quantidadeUnidadeTributavel: 0m,
                    idFabricante: 0);

                produtoEServicoEmpresaConversao.SetarProdutoEServico(
                    id: produtoEServico.Id,
                    data: produtoEServico.DataInclusao,
                    ativo: produtoEServico.Ativo,
                    descricao: produtoEServico.Descricao,
                    caracteristica: produtoEServico.Caracteristica,
                    codigoInterno: produtoEServico.CodigoInterno,
                    idTipoEstoque: 0,
                    liberado: 0,
                    vendavel: produtoEServico.Vendavel,
                    observacao: produtoEServico.Observacao,
                    iat: produtoEServico.Iat.GetNameEnum(),
                    ippt: produtoEServico.Ippt.GetNameEnum(),
                    codigoContabil: produtoEServico.CodigoContabil,
                    idSubGrupo: produtoEServico.IdSubGrupo,
                    idUnidadeMedida: produtoEServico.IdUnidadeDeMedida);

                // The read-only data is an empty byte array, and production is always false.
                produtoEServicoEmpresaConversao.SetarProduto(
                    id: produtoEServico.Id,
                    codigoBarra: produtoEServico.CodigoDeBarra,
                    somenteLeitura: new byte[0],
                    pesoBruto: produtoEServico.PesoBruto,
                    pesoLiquido: produtoEServico.PesoLiquido,
                    pesavel: produtoEServico.Pesavel,
                    producao: false,
                    codigoEspecieTipoEmbalagem: 0,
                    idMarca: produtoEServico.IdMarca);

                if (produtoEServico.RegistroMinisterioDaSaude.IsNotNullOrEmpty())
                {
                    // Maximum consumer price and out-of-state ICMS rate are passed as zero. Each
                    // coded medicine field goes through GetEnumFromDescription for its enum and is
                    // passed as the ToString text of the result.
                    produtoEServicoEmpresaConversao.SetarProdutoMedicamento(
                        registroMinisterioDaSaude: produtoEServico.RegistroMinisterioDaSaude,
                        formula: produtoEServico.Formula,
                        codigoAbcFarma: produtoEServico.CodigoAbcFarma,
                        precoMaximoConsumidor: 0m,
                        aliquotaIcmsDestinoForaEstado: 0m,
                        laboratorio: produtoEServico.Laboratorio,
                        principioAtivo: produtoEServico.PrincipioAtivo,
                        usoProlongado: produtoEServico.UsoProlongado.GetEnumFromDescription<UsoProlongado>().ToString(),
                        tipo: produtoEServico.TipoMedicamento.GetEnumFromDescription<TipoMedicamento>().ToString(),
                        classe: produtoEServico.ClasseTerapeutica.GetEnumFromDescription<ClasseTerapeutica>().ToString(),
                        unidadeMedida: produtoEServico.UnidadeDoMedicamento.GetEnumFromDescription<UnidadeMedidaMedicamento>().ToString(),
                        percentualAliquotaIcmsOrigem: string.Empty,
                        codigoDcbAnvisa: produtoEServico.CodigoDcbAnvisa);
                }

                produtoEServicoEmpresaConversao.SetarProdutoEmpresa(
                    id: produtoEServico.Id,
                    localizacao: produtoEServico.Localizacao,
                    cest: produtoEServico.Cest,
                    idTributacaoEstadual: produtoEServico.IdTributacaoEstadual,
                    codigoFci: produtoEServico.Fci,
                    insumo: false);

                // Items without lots get normal stock. Items with lots keep the same quantities
                // but start with an empty lot list.
                if (!produtoEServico.UsaLote)
                {
                    produtoEServicoEmpresaConversao.SetarProdutoEmpresaEstoqueNormal(
                        quantidade: produtoEServico.Quantidade,
                        quantidadeMaxima: produtoEServico.QuantidadeMaxima,
                        quantidadeMinima: produtoEServico.QuantidadeMinima);
                }
                else
                {
                    produtoEServicoEmpresaConversao.SetarProdutoEmpresaEstoqueLoteNormal(
                        quantidade: produtoEServico.Quantidade,
                        quantidadeMaxima: produtoEServico.QuantidadeMaxima,
                        quantidadeMinima: produtoEServico.QuantidadeMinima,
                        lotesDeProdutoEServicoEmpresaConversao: Enumerable.Empty<LoteGrade>());
                }

                // Validation runs after every part is set, so its failures are caught below
                // together with the setter errors.
                produtoEServicoEmpresaConversao.ValidarProdutoServicoEmpresaConversao();

                return produtoEServicoEmpresaConversao;

            }
            catch (System.Exception exception)
            {
                ErrorInfo.GerarLog(produtoEServico);
                // The message gets " - Código Produto e Serviço Empresa - " and the internal code
                // appended. The inner exception passed on is the caught exception's own
                // InnerException.
                throw new System.Exception(string.Format("{0} - Código Produto e Serviço Empresa - {1}", exception.Message, produtoEServico.CodigoInterno), exception.InnerException);
            }

        }
    }
}
