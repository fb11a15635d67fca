/*
 * Builds report DTOs from company-linked product and service records for display. The line and
 * brand builders group the records by the reference held on the product, fetch only the Id and
 * description of the referenced lines or brands through GetCollectionLight, and map each product
 * into a ProdutoListaDto carrying stock quantities and derived totals. The price builder maps each
 * record to a flat row and attaches the company name, fetched the same way. All three return LINQ
 * sequences that are evaluated only when the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.AppService;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.AuxiliaresPdv;
using MelriRa.Distributed.Wcf.Core.Base;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Repositories.CadastrosRepo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ServiceModel;
using MelriRa.Domain.Main.Aggregates.NFeAgg.Rastreabilidades;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        /// <summary>
        /// Agrupa os produtos por linha para ser exibido no front
        /// </summary>
        /// <param name="produtosServicos">Produtos/Servicos vinculados a empresa</param>
        /// <returns>Retorna os produtos agrupados por linha</returns>
        /// FCI.Adicionar - Adicionado campo CodigoEspecificadorSubstituicaoTributaria e NcmNbs
        private IEnumerable<ProdutoLinhaDto> MontarRelatorioLinha(IEnumerable<ProdutoServicoEmpresa> produtosServicos)
        {
            // Each item's ProdutoServico must be a ProdutoEmpresaPersistencia, because the direct
            // cast throws InvalidCastException otherwise. Products sharing a LinhaReferencia fall
            // into one group, and a null reference forms its own group.
            var linhaId = produtosServicos.GroupBy(x => ((ProdutoEmpresaPersistencia)x.ProdutoServico).LinhaReferencia);

            // The filter keeps only lines whose Id equals one of the group keys, and the
            // projection limits the fetch to Id and Descricao, which is all the name lookup below
            // uses.
            var linhas = GetCollectionLight<Linha>(
                filter: x => linhaId.Any(z => x.Id.Equals(z.Key)),
                projection: p => new { p.Id, p.Descricao }
            );

            // Each group yields one DTO. The fallback label covers any key with no matching line,
            // such as a null reference. Stock values default to 0 when the item is not a
            // ProdutoEmpresa or has no Estoque, which makes all three totals 0. For example, a
            // quantity of 5 with cost 2.50 gives a CustoTotal of 12.50. The description is passed
            // through RemoverCaracteresNaoImprimiveis before display.
            var response = linhaId.Select(group => new ProdutoLinhaDto
            {
                Linha = linhas.FirstOrDefault(s => s.Id == group.Key)?.Descricao ?? "Sem linha de produto vinculada",
                Produtos = group.Select(produto => new ProdutoListaDto
                {
                    Ativo = produto.ProdutoServico.Ativo,
                    Descricao = produto.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                    CodigoInterno = produto.ProdutoServico.CodigoInterno,
                    CodigoBarras = produto.ProdutoServico.To<Produto>().CodigoBarras,
                    CodigoFabricante = produto.ProdutoServico.To<Produto>()?.CodigoFabricante,
                    UnidadeMedida = produto.ProdutoServico.UnidadeMedida.Sigla,
                    PrecoCusto = produto.Preco.Custo.Valor,
                    PrecoCustoMedio = produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                    PrecoVenda = produto.Preco.PrecoVendaVigente,
                    Quantidade = produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0,
                    QuantidadeMaxima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMaxima ?? 0,
                    QuantidadeMinima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMinima ?? 0,
                    CustoTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.Custo.Valor,
                    VendaTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.PrecoVendaVigente,
                    CustoMedioTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * (produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0),
                    CamposPersonalizados = CampoPersonalizadoProjection.ProjectedAsDtoReport(produto.ProdutoServico.CamposPersonalizado),
                    CodigoEspecificadorSubstituicaoTributaria = ((ProdutoEmpresaPersistencia)produto.To<ProdutoEmpresa>())?.CodigoEspecificadorSubstituicaoTributaria,
                    NcmNbs = ((ProdutoServicoEmpresa)produto.To<ProdutoEmpresa>())?.NcmNbs.Codigo
                })
            });

            // The result is deferred, so every enumeration runs the grouping and the per-product
            // mapping again.
            return response;
        }

        /// <summary>
        /// Agrupa os produtos por marca para ser exibido no front
        /// </summary>
        /// <param name="produtosServicos">Produtos/Servicos vinculados a empresa </param>
        /// <returns>Retorna os produtos agrupados por marca</returns>
        /// FCI.Adicionar - Adicionado campo CodigoEspecificadorSubstituicaoTributaria e NcmNbs
        private IEnumerable<ProdutoMarcaDto> MontarRelatorioMarca(IEnumerable<ProdutoServicoEmpresa> produtosServicos)
        {
            // Follows the same rule as the line report: the cast requires
            // ProdutoEmpresaPersistencia, and products are grouped by MarcaReferencia, with null
            // references forming one group.
            var marcaId = produtosServicos.GroupBy(x => ((ProdutoEmpresaPersistencia)x.ProdutoServico).MarcaReferencia);

            // Only brands whose Id matches a group key are fetched, and only their Id and
            // Descricao are projected.
            var marcas = GetCollectionLight<Marca>(
                filter: x => marcaId.Any(z => x.Id.Equals(z.Key)),
                projection: p => new { p.Id, p.Descricao }
            );

            // Each group's DTO is built the same way as in the line report. The brand label falls
            // back to a fixed text when no brand matches the key, and quantities and totals
            // default to 0 when stock data is absent.
            var response = marcaId
                .Select(group => new ProdutoMarcaDto
                {
                    Marca = marcas.FirstOrDefault(s => s.Id == group.Key)?.Descricao ?? "Sem marca vinculada",
                    Produtos = group.Select(produto => new ProdutoListaDto
                    {
                        Ativo = produto.ProdutoServico.Ativo,
                        Descricao = produto.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                        CodigoInterno = produto.ProdutoServico.CodigoInterno,
                        CodigoBarras = produto.ProdutoServico.To<Produto>().CodigoBarras,
                        CodigoFabricante = produto.ProdutoServico.To<Produto>()?.CodigoFabricante,
                        UnidadeMedida = produto.ProdutoServico.UnidadeMedida.Sigla,
                        PrecoCusto = produto.Preco.Custo.Valor,
                        PrecoCustoMedio = produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                        PrecoVenda = produto.Preco.PrecoVendaVigente,
                        Quantidade = produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0,
                        QuantidadeMaxima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMaxima ?? 0,
                        QuantidadeMinima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMinima ?? 0,
                        CustoTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.Custo.Valor,
                        VendaTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.PrecoVendaVigente,
                        CustoMedioTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * (produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0),
                        CamposPersonalizados = CampoPersonalizadoProjection.ProjectedAsDtoReport(produto.ProdutoServico.CamposPersonalizado),
                        CodigoEspecificadorSubstituicaoTributaria = ((ProdutoEmpresaPersistencia)produto.To<ProdutoEmpresa>())?.CodigoEspecificadorSubstituicaoTributaria,
                        NcmNbs = ((ProdutoServicoEmpresa)produto.To<ProdutoEmpresa>())?.NcmNbs.Codigo
                    })
                });

            // Returned unevaluated, like the line report.
            return response;
        }

        /// <summary>
        /// Retorna o produtos vinculado a empresa como dto para ser exibido na tela de preço
        /// </summary>
        /// <param name="produtoServicoEmpresas">Produtos/Serviços vinculados a empresa</param>
        /// <returns></returns>
        private IEnumerable<ProdutoServicoPrecoEmpresaDto> MontarRelatorioPreco(IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas)
        {
            // Distinct removes repeated company references, so each company id appears once in the
            // lookup filter below.
            var empresaId = produtoServicoEmpresas.Select(x => x.EmpresaReferencia).Distinct();

            // Fetches only Id and Nome for the companies referenced by the records.
            var empresas = GetCollectionLight<Pessoa>(
                filter: x => empresaId.Any(z => x.Id.Equals(z)),
                projection: p => new { p.Id, p.Nome }
            );

            // Produces one row per input record, with no grouping. A missing barcode becomes an
            // empty string and a missing cost becomes 0. When no fetched company matches
            // EmpresaReferencia, the row shows a fixed label instead of a name. Unlike the grouped
            // reports, the description is copied without removing non-printable characters.
            return produtoServicoEmpresas.Select(item => new ProdutoServicoPrecoEmpresaDto()
            {
                CodigoInterno = item.ProdutoServico.CodigoInterno,
                CodigoBarras = item.ProdutoServico.To<Produto>()?.CodigoBarras ?? string.Empty,
                Descricao = item.ProdutoServico.Descricao,
                PrecoCusto = item.Preco.Custo?.Valor ?? 0,
                PrecoVenda = item.Preco.Venda.Valor,

                Empresa = empresas.FirstOrDefault(x => x.Id.Equals(item.EmpresaReferencia))?.Nome ?? "Empresa desativada"
            });
        }
    }
}
