/*
 * Splits one set of ProdutoServico records into a product list and a service list inside a
 * ProdutoServicoEmpresaListaConversao. Each list filters the source by its own rule. Each match is
 * then converted by a private projection that fills the shared product and service data first and
 * the type-specific part second. Records whose conversion throws are logged and dropped, and
 * records matching neither filter appear in neither list.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Enums.Cadastros.Produtos;
using TalriBex.ServicesSic.Objects.Produtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSic.Projections
{
    public static class ProdutoEServicoEmpresaProjection
    {
        /// <summary>
        /// Retorna a lista de produtos e servicos convertidas para o modelo JSON.
        /// </summary>
        public static ProdutoServicoEmpresaListaConversao ProjectListModelAsConversao(this IEnumerable<ProdutoServico> produtos)
        {
            ProdutoServicoEmpresaListaConversao produtoServicoEmpresa = new ProdutoServicoEmpresaListaConversao();

            // Each projection enumerates produtos on its own, so the source is walked twice, once
            // per list.
            produtoServicoEmpresa.Produtos = produtos.ProjectListProdutoModelAsConversao();
            produtoServicoEmpresa.Servicos = produtos.ProjectListLocacaoModelAsConversao();

            return produtoServicoEmpresa;
        }

        /// <summary>
        /// Retorna a lista de produtos convertidas para o modelo JSON.
        /// </summary>
        private static IEnumerable<ProdutoConversao> ProjectListProdutoModelAsConversao(this IEnumerable<ProdutoServico> produtos)
        {
            // Only records that are active, manageable and have CodigoTipo 1 become products. For
            // example, a type 1 record with Ativo true but Gerenciavel false is skipped.
            return produtos.Where(p => p.Ativo && p.CodigoTipo.Equals(1) && p.Gerenciavel)
                           .Select(produto => ProjectProdutoModelAsConversao(produto))
                           .Where(p => p.IsNotNull())
                           .ToList();
        }

        /// <summary>
        /// Retorna a lista de locacao (servicos) convertidas para o modelo JSON.
        /// </summary>
        private static IEnumerable<ServicoConversao> ProjectListLocacaoModelAsConversao(this IEnumerable<ProdutoServico> produtos)
        {
            // Records with CodigoTipo 6 that are not SubLocacao become services. Ativo is not
            // checked here, so an inactive type 6 record is still included. No record can land in
            // both lists, because the two type codes differ.
            return produtos.Where(produto => !produto.SubLocacao && produto.CodigoTipo.Equals(6))
                           .Select(locacao => ProjectLocacaoModelAsConversao(locacao))
                           .Where(locacao => locacao.IsNotNull())
                           .ToList();
        }

        /// <summary>
        /// Retorna o produto convertido para o modelo JSON.
        /// </summary>
        private static ProdutoConversao ProjectProdutoModelAsConversao(ProdutoServico produto)
        {
            try
            {
                ProdutoConversao produtoConversao = new ProdutoConversao();
                // The shared data uses the origin id cast to int and the fixed type Produto. The
                // null-conditional fallbacks give 0 for each missing tax, unit or brand reference.
                produtoConversao.SetarProdutoServico((int)produto.ProdutoOrigemId,
                                                     produto.Nome,
                                                     produto.Descricao,
                                                     produto.Codigo,
                                                     string.Empty,
                                                     string.Empty,
                                                     produto.TributacaoEstadual?.Id ?? 0,
                                                     0,
                                                     produto.UnidadeMedida?.Id ?? 0,
                                                     TipoProdutoServico.Produto,
                                                     false,
                                                     produto.Marca?.Id ?? 0,
                                                     0,
                                                     produto.Valor,
                                                     string.Empty,
                                                     false,
                                                     0);

                // The Grupo and SubGrupo ids fall back to 0 when absent. Reservado fills two
                // consecutive slots, and a zero decimal is passed between the SubGrupo id and
                // ValorCusto.
                produtoConversao.SetarProduto(produto.CodigoBarra,
                                              produto.Peso,
                                              produto.SaldoInicial,
                                              produto.Grupo?.Id ?? 0,
                                              produto.SubGrupo?.Id ?? 0,
                                              decimal.Zero,
                                              produto.ValorCusto,
                                              produto.Estoque,
                                              produto.Reservado,
                                              produto.Reservado,
                                              string.Empty);

                return produtoConversao;
            }
            catch (Exception ex)
            {
                // The failure is logged under the ProdutoConversao name with the source record.
                // Null is returned so that the list filter removes it.
                ErrorInfo.AdicionarLog(nameof(ProdutoConversao), ex.Message, produto);
                return null;
            }
        }

        /// <summary>
        /// Retorna a locacao, servico convertido para o modelo JSON.
        /// </summary>
        private static ServicoConversao ProjectLocacaoModelAsConversao(ProdutoServico locacao)
        {
            try
            {
                ServicoConversao servicoConversao = new ServicoConversao();
                // Fills the same shared fields as the product path, except that the type is
                // Servico.
                servicoConversao.SetarProdutoServico((int)locacao.ProdutoOrigemId,
                                                     locacao.Nome,
                                                     locacao.Descricao,
                                                     locacao.Codigo,
                                                     string.Empty,
                                                     string.Empty,
                                                     locacao.TributacaoEstadual?.Id ?? 0,
                                                     0,
                                                     locacao.UnidadeMedida?.Id ?? 0,
                                                     TipoProdutoServico.Servico,
                                                     false,
                                                     locacao.Marca?.Id ?? 0,
                                                     0,
                                                     locacao.Valor,
                                                     string.Empty,
                                                     false,
                                                     0);

                // Codigo fills two consecutive slots. SubLocacao is passed here, although the
                // service filter only lets through records where it is false.
                servicoConversao.SetarServico(false,
                                              locacao.Peso,
                                              locacao.Codigo,
                                              locacao.Codigo,
                                              locacao.CodigoCfop,
                                              locacao.Descricao,
                                              locacao.CodigoBarra,
                                              locacao.SubLocacao,
                                              locacao.Grupo?.Id ?? 0,
                                              locacao.SubGrupo?.Id ?? 0);

                return servicoConversao;
            }
            catch (Exception ex)
            {
                // The failure is logged under the ServicoConversao name. Returning null keeps one
                // failing record from aborting the whole list.
                ErrorInfo.AdicionarLog(nameof(ServicoConversao), ex.Message, locacao);
                return null;
            }
        }
    }
}
