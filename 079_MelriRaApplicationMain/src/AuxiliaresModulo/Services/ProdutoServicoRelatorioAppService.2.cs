/*
 * Builds two company-scoped product reports. The first covers concluded production orders in a
 * date range, grouped by produced product, with summed quantities and the raw materials consumed.
 * The second covers active company products grouped by federal taxation, with their prices, stock
 * and stock totals. Both query read repositories through specifications rooted in the user's
 * company id. The first runs and materializes its query inside a task-factory task and awaits it;
 * the second returns its grouping without materializing it.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        /// <summary>
        /// Returns one ItemProduzidoDto per produced-product reference. Description, internal code,
        /// stock text and unit are taken from the first order in each group, so they assume all
        /// orders for a reference share them.
        /// </summary>
        public async Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizadosPorProdutoProduzido(DateTime dataInicial, DateTime dataFinal, string produtoProduzidoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var listaDto = await Task.Factory.StartNew(() =>
            {
                // The base specification combines the user's company with the Concluida situation,
                // so orders in any other situation are left out of the report.
                var spec = OrdemProducaoSpecification.PorSituacao(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(usuarioIdentity.IdEmpresa), OrdemProducao.Situacao.Concluida);
                // The emission date range is applied on both branches. The produced-product filter
                // is added only when a reference is given; a null or empty reference reports every
                // produced product in the range.
                spec = !string.IsNullOrEmpty(produtoProduzidoReferencia) ? OrdemProducaoSpecification.PorProdutoProduzido(OrdemProducaoSpecification.PorDataHoraEmissao(spec, dataInicial, dataFinal), produtoProduzidoReferencia) : OrdemProducaoSpecification.PorDataHoraEmissao(spec, dataInicial, dataFinal);

                // QuantidadePrevista sums each order's Quantidade and QuantidadeProduzida sums its
                // Estoque.Quantidade. Raw materials are flattened from every item of every stage
                // of the grouped orders, then regrouped by ProdutoReferencia. Each item
                // contributes its stock quantity when Estoque is set, otherwise its own
                // Quantidade; items of 3 with stock and 2 without stock give 5. Both ToList calls
                // force the query to run inside the task.
                return _ordemProducaoRepositoryRead
                    .Find(spec)
                    .GroupBy(x => x.ProdutoProduzidoReferencia)
                    .Select(agrupado => new ItemProduzidoDto
                    {
                        ProdutoDescricao = agrupado.FirstOrDefault().ProdutoDescricao.ToStringEmptyWhenNull(),
                        ProdutoCodigoInterno = agrupado.FirstOrDefault().CodigoInterno.ToStringEmptyWhenNull(),
                        InformacaoEstoqueProduzido = agrupado.FirstOrDefault().ToTextRelatorio.ToStringEmptyWhenNull(),
                        QuantidadePrevista = agrupado.Sum(x => x.Quantidade),
                        QuantidadeProduzida = agrupado.Sum(x => x.Estoque.Quantidade),
                        UnidadeMedida = agrupado.FirstOrDefault().UnidadeMedida.ToStringEmptyWhenNull(),
                        MateriasPrimasUtilizadas = agrupado.SelectMany(y => y.Etapas.SelectMany(a => a.Itens)).GroupBy(x => x.ProdutoReferencia).Select(itemAgrupado => new ItemMateriaPrimaUtilizadaDto
                        {
                            ProdutoReferencia = itemAgrupado.Key.ToStringEmptyWhenDefault(),
                            ProdutoDescricao = itemAgrupado.FirstOrDefault().ProdutoDescricao.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                            UnidadeMedida = itemAgrupado.FirstOrDefault().UnidadeMedida.ToStringEmptyWhenNull(),
                            QuantidadeUtilizada = itemAgrupado.Sum(x => x.Estoque?.Quantidade ?? x.Quantidade)
                        }).ToList()
                    }).ToList();
            });

            return listaDto;
        }

        /// <summary>
        /// Returns one ProdutoTributacaoDto per federal taxation reference found on the company's
        /// active products, each holding its product rows.
        /// </summary>
        public IEnumerable<ProdutoTributacaoDto> ObterListaProdutosTributacaoFederal(string tributacaoFederalReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // A null or empty reference lists all active products of the company. Otherwise the
            // same filter is narrowed to products linked to that taxation.
            var produtos = String.IsNullOrEmpty(tributacaoFederalReferencia)
                ? _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.AndSpecification(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa), ProdutoServicoEmpresaSpecifications.PorAtivo()))
                : _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorTributacaoFederal(ProdutoServicoEmpresaSpecifications.AndSpecification(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa), ProdutoServicoEmpresaSpecifications.PorAtivo()), tributacaoFederalReferencia));

            // Taxation records for all referenced ids are loaded in one call and then matched in
            // memory by Id to supply each group's description.
            var tributacoesFederais = _tributacaoFederalRepositoryRead.GetIn(x => x.Id, produtos.Select(x => x.TributacaoFederalReferencia).ToArray());

            // A group whose key matches no loaded record gets the fixed label instead of a
            // description. Stock-based fields fall back to 0 when the product is not a
            // ProdutoEmpresa or has no stock. Totals multiply that quantity by the price, so 4
            // units at cost 2.5 give CustoTotal 10. In CustoMedioTotal the ?? applies to the whole
            // product, so a null average cost yields 0.
            return produtos
                .GroupBy(x => x.TributacaoFederalReferencia)
                .Select(group => new ProdutoTributacaoDto
                {
                    Tributacao = tributacoesFederais.FirstOrDefault(s => s.Id == group.Key)?.Descricao ?? "Sem tributação federal vinculada",
                    Produtos = group.Select(produto => new ProdutoListaDto
                    {
                        Ativo = produto.ProdutoServico.Ativo,
                        Descricao = produto.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                        CodigoInterno = produto.ProdutoServico.CodigoInterno,
                        CodigoBarras = produto.ProdutoServico.To<Produto>()?.CodigoBarras,
                        UnidadeMedida = produto.ProdutoServico.UnidadeMedida?.Sigla,
                        PrecoCusto = produto.Preco.Custo.Valor,
                        PrecoCustoMedio = produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                        PrecoVenda = produto.Preco.PrecoVendaVigente,
                        Quantidade = produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0,
                        QuantidadeMaxima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMaxima ?? 0,
                        QuantidadeMinima = produto.To<ProdutoEmpresa>()?.Estoque?.QuantidadeMinima ?? 0,
                        CustoTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.Custo.Valor,
                        VendaTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.Preco.PrecoVendaVigente,
                        CustoMedioTotal = (produto.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produto.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                        CamposPersonalizados = produto.ProdutoServico.CamposPersonalizado.ProjectedAsDtoReport(),
                        CodigoEspecificadorSubstituicaoTributaria = produto.To<ProdutoEmpresa>()?.CodigoEspecificadorSubstituicaoTributaria,
                        NcmNbs = produto.To<ProdutoEmpresa>()?.NcmNbs.Codigo
                    })
                });
        }
    }
}
