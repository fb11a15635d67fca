/*
 * Builds sales and purchase reports by group, subgroup and weekday from concluded fiscal documents
 * (movimentações) read through the injected repositories. Each public method picks the company
 * scope (all active movements when consolidado, otherwise only the user's company), composes a
 * MovimentacaoSpecification for the date range and document types, loads the movements, and keeps
 * only items that are not cancelled and whose OperacaoFiscal moves both stock and finance.
 * Products and subgroups are loaded first so that each item can be given a cost and a subgroup,
 * then items are grouped with LINQ and turned into DTOs with totals and percentages. The only
 * shared state is the readonly repositories, so the methods need no call order; the private
 * helpers pick a unit cost or a subgroup for one item.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Holds no mutable state: every public method is self-contained and reads only through the
    /// repositories set in the constructor.
    /// </summary>
    public class GrupoRelatorioAppService : IGrupoRelatorioAppService
    {
        /// <summary>
        /// Products per company; calls that pass usuarioIdentity are scoped by it, and the
        /// consolidated branches of ObterVendasPorGrupo, ObterVendasPorSubgrupo and
        /// ObterVendasPorDiaSemanaSubgrupo call it without a user.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Source of every movement (fiscal document) that these reports read.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Subgroups, loaded either all at once, one by id or by a list of ids; their
        /// GrupoDescricao and Descricao become the report labels.
        /// </summary>
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        /// <summary>
        /// Read only by ObterVendasPorSubgrupo, to expand one group or all active groups into
        /// subgroup references.
        /// </summary>
        private readonly IGrupoRepositoryRead _grupoRepositoryRead;
        /// <summary>
        /// Price history, read only by RetornarPrecoCustoAnteriorADataMovimentacao to find the cost
        /// in force at a sale's date.
        /// </summary>
        private readonly IPrecoRepositoryRead _precoRepositoryRead;

        /// <summary>
        /// Stores the dependencies without checking them, so a null repository only shows up when a
        /// report first uses it.
        /// </summary>
        public GrupoRelatorioAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryRead<SubGrupo> subGrupoRepositoryRead, IGrupoRepositoryRead grupoRepositoryRead, IPrecoRepositoryRead precoRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
            _grupoRepositoryRead = grupoRepositoryRead;
            _precoRepositoryRead = precoRepositoryRead;
        }

        /// <summary>
        /// Método que retorna a lista de itens vendidos por subgrupo
        /// </summary>
        /// <param name="dataInicial">Data inicial do filtro.</param>
        /// <param name="dataFinal">Data final do filtro.</param>
        /// <param name="subGrupoReferencia">Subgrupo que será aplicado o filtro de consulta no relatório</param>
        /// <returns>Retorna por item detalhes de venda</returns>
        public IEnumerable<ItemVendidoPorSubGrupoDto> ObterItensVendidosPorSubGrupo(DateTime dataInicial, DateTime dataFinal,
                              IUsuarioIdentity usuarioIdentity, bool consolidado, string subGrupoReferencia, string vendedorReferencia)
        {
            // With no subgroup every subgroup is loaded; with one, the list holds just the
            // subgroup found by its id, and it is used only as a label lookup below.
            var subGrupos = string.IsNullOrEmpty(subGrupoReferencia)
                 ? _subGrupoRepositoryRead.Find(EntitySpecification<SubGrupo>.All())
                 : new List<SubGrupo>() { _subGrupoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(subGrupoReferencia)) };

            // consolidado widens the report to every active movement; otherwise only movements of
            // the user's company (IdEmpresa) are read.
            var filtroEmpresa = consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // When a subgroup is given, subGrupoReferencia must be a valid ObjectId string,
            // because ObjectId.Parse throws on anything else; the product list limits both the
            // movement query and the items.
            var produtosServicos = !string.IsNullOrEmpty(subGrupoReferencia)
                ? _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorSubGrupo(ObjectId.Parse(subGrupoReferencia)), usuarioIdentity)
                : _produtoServicoEmpresaRepositoryRead.Find(EntitySpecification<ProdutoServico>.All(), usuarioIdentity);

            // Concluded movements within the emission date-hour range that reference the chosen
            // products, ANDed with an OR of the seven sale document types from
            // NotaFiscalEletronicaSaida to CupomFiscal.
            var filtro = MovimentacaoSpecification.And(
               MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(MovimentacaoSpecification.PorDataHoraEmissao(
                MovimentacaoSpecification.PorSituacaoConcluido(filtroEmpresa), dataInicial, dataFinal), produtosServicos.Select(x => x.Id)),
                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(MovimentacaoSpecification.OrPorTipo<RegistroVenda>(MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>()))))))
                );

            var movimentacoes = _movimentacaoRepositoryRead.Find(filtro).ToListEmptyWhenNull();

            var movimentacoesFiltradas = new List<Movimentacao>();
            // Document type alone is not enough: only movements whose nature is a sale
            // (IsNaturezaVenda) count, so for example an outgoing document of another nature is
            // left out.
            movimentacoesFiltradas.AddRange(movimentacoes.Where(x => x.IsNaturezaVenda()));

            // The query selects whole documents, so when a subgroup is given, items of products
            // outside that subgroup are dropped here even if their document matched.
            var itens = !string.IsNullOrEmpty(subGrupoReferencia) ?
                        movimentacoesFiltradas.SelectMany(a => a.ItensBase.OfType<IItemDocumentoFiscal>().Where(z =>
                                                    !z.Cancelado && z.OperacaoFiscal.MovimentaEstoque && z.OperacaoFiscal.MovimentaFinanceiro &&
                                                    produtosServicos.Select(b=> b.Id).Contains(z.ProdutoServicoEmpresaReferencia))).ToListEmptyWhenNull() :
                        movimentacoesFiltradas.SelectMany(a => a.ItensBase.OfType<IItemDocumentoFiscal>().Where(z =>
                                                    !z.Cancelado && z.OperacaoFiscal.MovimentaEstoque && z.OperacaoFiscal.MovimentaFinanceiro)).ToListEmptyWhenNull();

            // With a salesperson reference only items sold by that salesperson stay; the reference
            // is parsed again for each item compared.
            var itensFiltrados = string.IsNullOrEmpty(vendedorReferencia) ? itens : itens.Where(x => x.VendedorReferencia.Equals(HelperObjectId.TryParseReferencia(vendedorReferencia)));

            // ToDictionary throws if the repository returns the same product id twice, so ids must
            // be unique here; the weekday report uses GroupBy and First to allow duplicates.
            var produtosDict = produtosServicos.ToDictionary(x => x.Id);
            var subGruposDict = subGrupos.ToDictionary(x => x.Id);

            // Each item becomes a row with its product's current cost (ValorCusto) and its
            // subgroup, then rows are grouped by code, bar code, description, unit price, unit
            // cost and subgroup. The same product sold at two prices therefore gives two lines;
            // for example 3 units at 10 and 2 units at 10, cost 6, give one line with Quantidade
            // 5, Total 50 and Cmv 30.
            var group = itensFiltrados.Select(c =>
            {
                // If the item's product is not in the loaded list, produtoServicoEmpresa stays
                // null, so the cost is zero and the subgroup is null ("Sem grupo").
                produtosDict.TryGetValue(c.ProdutoServicoEmpresaReferencia, out var produtoServicoEmpresa);

                SubGrupo subGrupo = null;
                decimal precoCusto = produtoServicoEmpresa.IsNotNull() ? produtoServicoEmpresa.ValorCusto : decimal.Zero;

                if (produtoServicoEmpresa.IsNotNull() &&
                   produtoServicoEmpresa.ProdutoServico.IsNotNull())
                {
                    // A product whose subgroup reference is not among the loaded subgroups also
                    // ends up with a null subgroup.
                    subGruposDict.TryGetValue(produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia, out subGrupo);
                }

                // CodigoBarras is set only when ProdutoServico converts to ProdutoHistorico; when
                // the conversion yields null the bar code is an empty string.
                return new
                {
                    CodigoInterno = c.ProdutoServico.CodigoInterno,
                    CodigoBarras = c.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras ?? string.Empty,
                    Descricao = c.ProdutoServico.Descricao,
                    Quantidade = c.Quantidade,
                    ValorUnitario = c.PrecoUnitario,
                    Total = c.Total,
                    CustoUnitario = precoCusto,
                    Cmv = precoCusto * c.Quantidade,
                    Subgrupo = subGrupo
                };
            }).GroupBy(x => new
            {
                x.CodigoInterno,
                x.CodigoBarras,
                x.Descricao,
                x.ValorUnitario,
                x.CustoUnitario,
                x.Subgrupo
            }).Select(x => new
            {
                x.Key.Subgrupo,
                x.Key.CodigoInterno,
                x.Key.Descricao,
                x.Key.ValorUnitario,
                x.Key.CustoUnitario,
                x.Key.CodigoBarras,
                Quantidade = x.Sum(item => item.Quantidade),
                Total = x.Sum(item => item.Total),
                Cmv = x.Sum(item => item.Cmv)
            }).ToList();

            // The group totals are summed again for each line. Example with overall Total 200 and
            // Cmv 120, and a line with Total 50 and Cmv 30: PercentualTotal 25, PercentualCusto
            // 25, Markup (50/30 − 1)·100 ≈ 66.67, MargemContribuicao 20 and PercentualMargem
            // 20/(200−120)·100 = 25. Lines with a margin of zero or less get PercentualMargem 0.
            return group.Select(z => new ItemVendidoPorSubGrupoDto
            {
                SubGrupo = z.Subgrupo != null ? $"{z.Subgrupo.GrupoDescricao} - {z.Subgrupo.Descricao}" : "Sem grupo",
                CodigoInterno = z.CodigoInterno,
                CodigoBarras = z.CodigoBarras,
                Descricao = z.Descricao,
                Quantidade = z.Quantidade,
                PrecoVenda = z.ValorUnitario,
                VendaTotal = z.Total,
                PercentualTotal = group.Sum(x => x.Total) > 0 ? z.Total / group.Sum(x => x.Total) * 100 : 0, //Sobre venda Total
                PrecoCusto = z.CustoUnitario,
                CustoTotal = z.Cmv,
                PercentualCusto = group.Sum(x => x.Cmv) > 0 ? z.Cmv / group.Sum(x => x.Cmv) * 100 : 0, //sobre custo total
                Markup = z.Cmv > 0 ? ((z.Total / z.Cmv) - 1) * 100 : 0, //(venda / cmv) -1
                MargemContribuicao = z.Total - z.Cmv, //venda - cmv
                PercentualMargem = (z.Total - z.Cmv) > 0 ? (z.Total - z.Cmv) / (group.Sum(x => x.Total) - group.Sum(x => x.Cmv)) * 100 : 0, //(venda - cmv) / Total venda - total cmv
            }).ToList();
        }

        /// <summary>
        /// Método que retorna os itens comprados por subgrupo
        /// </summary>
        /// <param name="dataInicial">Data inicial do filtro</param>
        /// <param name="dataFinal">Data final do filtro</param>
        /// <param name="usuarioIdentity">Usuário da sessão</param>
        /// <param name="consolidado">Se deve retornar os dados de forma consolidada</param>
        /// <param name="subGrupoReferencia">Sub grupo que será aplicado o filtro de consulta no relatório</param>
        /// <returns>Retorna os itens comprados por subgrupo</returns>
        public IEnumerable<ItemCompradoPorSubGrupoDto> ObterItensCompradosPorSubGrupo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado, string subGrupoReferencia)
        {
            // Same subgroup handling as the sales report: all subgroups, or only the one
            // referenced.
            var subGrupos = string.IsNullOrEmpty(subGrupoReferencia) 
                 ? _subGrupoRepositoryRead.Find(EntitySpecification<SubGrupo>.All()) 
                 : new List<SubGrupo>() { _subGrupoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(subGrupoReferencia)) };

            // Same company scope rule: consolidado reads all active movements, otherwise only the
            // user's company.
            var filtroEmpresa = consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // As in the sales report, a given subGrupoReferencia must parse as an ObjectId.
            var produtosServicos = !string.IsNullOrEmpty(subGrupoReferencia)
                ? _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorSubGrupo(ObjectId.Parse(subGrupoReferencia)), usuarioIdentity)
                : _produtoServicoEmpresaRepositoryRead.Find(EntitySpecification<ProdutoServico>.All(), usuarioIdentity);

            // Purchases filter on emission date (PorDataEmissao, not date-hour), leave out return
            // (devolução) natures, and accept only the two purchase document types
            // NotaFiscalEletronicaEntrada and NotaFiscalCompra.
            var filtro = MovimentacaoSpecification.And(
               MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(MovimentacaoSpecification.PorDataEmissao(
                MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(MovimentacaoSpecification.PorSituacaoConcluido(filtroEmpresa)), dataInicial, dataFinal), produtosServicos.Select(x => x.Id)),
                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>()));


            // Not materialized here; it is enumerated once by the SelectMany below.
            var movimentacoes = _movimentacaoRepositoryRead.Find(filtro);

            // Same item rule as the sales reports; with a subgroup, items are also limited to that
            // subgroup's products.
            var itens = !string.IsNullOrEmpty(subGrupoReferencia) ?
                        movimentacoes.SelectMany(a => a.ItensBase.OfType<IItemDocumentoFiscal>().Where(z =>
                                           !z.Cancelado && z.OperacaoFiscal.MovimentaEstoque && z.OperacaoFiscal.MovimentaFinanceiro &&
                                           produtosServicos.Select(b=> b.Id).Contains(z.ProdutoServicoEmpresaReferencia))).ToListEmptyWhenNull() :
                        movimentacoes.SelectMany(a => a.ItensBase.OfType<IItemDocumentoFiscal>().Where(z =>
                                           !z.Cancelado && z.OperacaoFiscal.MovimentaEstoque && z.OperacaoFiscal.MovimentaFinanceiro)).ToListEmptyWhenNull();

            // Cost comes from the product's current ValorCusto found by a linear search per item,
            // not from the invoice price. Lines are grouped by code, bar code, description,
            // subgroup and unit cost; unlike the sales report, there is no price in the key.
            var group = itens.Select(c => new
            {
                CodigoInterno = c.ProdutoServico.CodigoInterno,
                CodigoBarras = c.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras ?? string.Empty,
                Descricao = c.ProdutoServico.Descricao,
                Quantidade = c.Quantidade,
                Total = c.Total,
                CustoUnitario = produtosServicos.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia).ValorCusto,
                CmvTotal = produtosServicos.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia).ValorCusto * c.Quantidade,
                Subgrupo = subGrupos.FirstOrDefault(s => s.Id == produtosServicos.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia)?.ProdutoServico?.SubGrupoReferencia)
            }).GroupBy(x => new
            {
                x.CodigoInterno,
                x.CodigoBarras,
                x.Descricao,
                x.Subgrupo,
                x.CustoUnitario
            }).ToList();

            // Quantity and cost are summed per line; for example 4 and 6 units at cost 5 give
            // Quantidade 10, PrecoCusto 5 and CustoTotal 50.
            return group.Select(z => new ItemCompradoPorSubGrupoDto
            {
                SubGrupo = z.Key.Subgrupo != null ? $"{z.Key.Subgrupo.GrupoDescricao} - {z.Key.Subgrupo.Descricao}" : "Sem grupo",
                CodigoInterno = z.Key.CodigoInterno,
                CodigoBarras = z.Key.CodigoBarras,
                Descricao = z.Key.Descricao,
                Quantidade = z.Sum(x => x.Quantidade),
                PrecoCusto = z.Key.CustoUnitario,
                CustoTotal = z.Sum(x => x.CmvTotal),
            }).ToList();
        }

        /// <summary>
        /// Retorna as vendas por grupo respeitando os filtros aplicados na tela.
        /// </summary>
        /// <param name="dataInicial">Data inicial do filtro.</param>
        /// <param name="dataFinal">Data final do filtro.</param>
        /// <param name="consolidado">Filtro que delimita se o relatório será gerado para todas as lojas ou por loja.</param>
        /// <returns>Retorna todas as vendas por grupo.</returns>
        public IEnumerable<VendasPorGrupoDto> ObterVendasPorGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // consolidado picks all active movements; otherwise only the user's company.
            var filtroEmpresa = consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // The query is not limited by product: every concluded sale document of the seven
            // types within the date-hour range is read.
            var filtro = MovimentacaoSpecification.And(
              MovimentacaoSpecification.PorDataHoraEmissao(MovimentacaoSpecification.PorSituacaoConcluido(filtroEmpresa), dataInicial, dataFinal),
              MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(MovimentacaoSpecification.OrPorTipo<RegistroVenda>(MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>()))))))
              );

            var movimentacoes = _movimentacaoRepositoryRead.Find(filtro);
            var movimentacoesFiltradas = new List<Movimentacao>();
            // Only movements with a sale nature are kept.
            movimentacoesFiltradas.AddRange(movimentacoes.Where(x => x.IsNaturezaVenda()).ToListEmptyWhenNull());

            // Keeps the items that are not cancelled and move both stock and finance.
            var itens = movimentacoesFiltradas.SelectMany(a => a.ItensBase.OfType<IItemDocumentoFiscal>().Where(z => !z.Cancelado && z.OperacaoFiscal.MovimentaEstoque && z.OperacaoFiscal.MovimentaFinanceiro).ToListEmptyWhenNull());
            // Optional salesperson filter; the result is materialized so that it can be enumerated
            // several times below.
            var listaItens = string.IsNullOrEmpty(vendedorReferencia) ? itens.ToListEmptyWhenNull() : itens.Where(x => x.VendedorReferencia.Equals(HelperObjectId.TryParseReferencia(vendedorReferencia))).ToListEmptyWhenNull();
            // Loads only the products that occur in the kept items; without consolidado the lookup
            // is also scoped to the user.
            var produtosEmpresa = consolidado ? _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, listaItens.Select(i => i.ProdutoServicoEmpresaReferencia)).ToListEmptyWhenNull()
                                      : _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, listaItens.Select(i => i.ProdutoServicoEmpresaReferencia), usuarioIdentity).ToListEmptyWhenNull();

            // Distinct subgroup references of those products, loaded in one query so that each
            // item can be labelled with its group.
            var subGruposReferencias = produtosEmpresa.Select(x => x.ProdutoServico.SubGrupoReferencia).Distinct().ToListEmptyWhenNull();
            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, subGruposReferencias).ToListEmptyWhenNull();

            // Items are grouped only by group description, so every subgroup of a group adds to
            // one line, and items with no known subgroup form the "Sem grupo" line.
            var group = listaItens.Select(c =>
            {
                var quantidade = c.Quantidade;
                var total = c.Total;

                // The cost is the historical cost in force at the item's DataHora, found through
                // the product's Preco.Id. This calls the price repository once per item; a missing
                // product or price falls back to ObjectId.Empty as the reference.
                var precoCusto = RetornarPrecoCustoAnteriorADataMovimentacao(c.DataHora, produtosEmpresa.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia)?.Preco?.Id ?? MongoDB.Bson.ObjectId.Empty);
                // The label is the subgroup's GrupoDescricao, or "Sem grupo" when the product or
                // its subgroup was not loaded.
                var grupoDescricao = subGrupos.FirstOrDefault(s => s.Id == produtosEmpresa.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia)?.ProdutoServico?.SubGrupoReferencia)?.GrupoDescricao ?? "Sem grupo";
                return new
                {
                    Grupo = grupoDescricao,
                    total,
                    quantidade,
                    precoCusto
                };
            }).GroupBy(x => new { x.Grupo }).Select(x => new
            {
                x.Key.Grupo,
                Quantidade = x.Sum(item => item.quantidade),
                Total = x.Sum(item => item.total),
                CustoUnitario = x.Sum(item => item.precoCusto),
                Cmv = x.Sum(item => item.quantidade * item.precoCusto)
            }).ToList();

            // Cmv is the sum of quantity × historical cost; for example 2 units at 4 and 3 units
            // at 5 give 23. Here PercentualMargem is computed whenever the overall margin is not
            // zero, so a line with a negative margin shows a negative share.
            var resultado = group.Select(item => new VendasPorGrupoDto()
            {
                Quantidade = item.Quantidade,
                Total = item.Total,
                Grupo = item.Grupo,
                CustoTotal = item.Cmv,
                MargemContribuicao = item.Total - item.Cmv,
                Markup = item.Cmv > 0 ? ((item.Total / item.Cmv) - 1) * 100 : 0, //(venda / cmv) -1
                PercentualCusto = group.Sum(x => x.Cmv) > 0 ? item.Cmv / group.Sum(x => x.Cmv) * 100 : 0, //sobre custo total
                PercentualMargem = (group.Sum(x => x.Total) - group.Sum(x => x.Cmv)) != 0 ? (item.Total - item.Cmv) / (group.Sum(x => x.Total) - group.Sum(x => x.Cmv)) * 100 : 0, //(venda - cmv) / Total venda - total cmv
                PercentualTotal = group.Sum(x => x.Total) > 0 ? item.Total / group.Sum(x => x.Total) * 100 : 0
            }).ToListEmptyWhenNull();

            return resultado;
        }

        /// <summary>
        /// Reads the ItemPrecoCusto history of the price reference, keeps entries dated on or
        /// before dataHora and returns the newest one's Preco, or zero when there is none. Example:
        /// entries of cost 8 on day 1 and 9 on day 10, with a sale on day 5, give 8; a sale before
        /// day 1 gives 0.
        /// </summary>
        private decimal RetornarPrecoCustoAnteriorADataMovimentacao(DateTime dataHora, ObjectId precoReferencia)
        {
            return _precoRepositoryRead.ObterPrecoHistorico<ItemPrecoCusto>(precoReferencia).ToListEmptyWhenNull().Where(x => x.Data <= dataHora).OrderByDescending(x => x.Data).FirstOrDefault()?.Preco ?? decimal.Zero;
        }

        /// <summary>
        /// Retorna as vendas por subgrupo respeitando os filtros aplicados na tela.
        /// </summary>
        /// <param name="dataInicial">Data inicial do filtro.</param>
        /// <param name="dataFinal">Data final do filtro.</param>
        /// <param name="grupoReferencia">Referência do grupo.</param>
        /// <param name="consolidado">Filtro que delimita se o relatório será gerado para todas as lojas ou por loja.</param>
        /// <returns>Retorna as vendas por grupo.</returns>
        public IEnumerable<VendasPorGrupoDto> ObterVendasPorSubgrupo(DateTime dataInicial, DateTime dataFinal, string grupoReferencia, bool consolidado, int tipoPrecoCusto, IUsuarioIdentity usuarioIdentity)
        {
            // Selects either all active groups or just the one with grupoReferencia, which must
            // then be a valid ObjectId string.
            var grupos =
                string.IsNullOrEmpty(grupoReferencia)
                    ? EntitySpecification<Grupo>.Ativo()
                    : new DirectSpecification<Grupo>(x => x.Id.Equals(ObjectId.Parse(grupoReferencia)));

            // Flattens the subgroup references of the selected groups; they decide which subgroups
            // can label a line.
            var subGruposPorGrupo = _grupoRepositoryRead.Find(grupos).ToListEmptyWhenNull().SelectMany(x => x.SubGruposReferencia).ToListEmptyWhenNull();

            // With a group, products are those whose ProdutoServico.SubGrupoReferencia is among
            // these subgroups, scoped to the user. Without a group, all products are loaded,
            // either unscoped when consolidado or scoped to the user.
            var produtosServicosEmpresa =
                !string.IsNullOrEmpty(grupoReferencia)
                    ? _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(x => x.SubGrupoReferencia, subGruposPorGrupo, usuarioIdentity).ToListEmptyWhenNull()
                    : consolidado
                        ? _produtoServicoEmpresaRepositoryRead.Find(EntitySpecification<ProdutoServico>.All()).ToListEmptyWhenNull()
                        : _produtoServicoEmpresaRepositoryRead.Find(EntitySpecification<ProdutoServico>.All(), usuarioIdentity).ToListEmptyWhenNull();


            // Only subgroups of the selected groups are loaded, so a product whose subgroup lies
            // outside them gets a null subgroup and is reported as "Sem grupo".
            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, subGruposPorGrupo).ToListEmptyWhenNull();

            // Concluded sale documents of the seven types, within the date-hour range, referencing
            // any of the loaded products.
            var filtro = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                    MovimentacaoSpecification.PorDataHoraEmissao(
                        MovimentacaoSpecification.PorSituacaoConcluido(
                            consolidado
                                ? EntitySpecification<Movimentacao>.Ativo()
                                : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                        dataInicial, dataFinal),
                    produtosServicosEmpresa.Select(x => x.Id)),
                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(MovimentacaoSpecification.OrPorTipo<RegistroVenda>(MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>()))))))
                );

            var movimentacoes = _movimentacaoRepositoryRead.Find(filtro).ToListEmptyWhenNull();
            var movimentacoesFiltradas = new List<Movimentacao>();
            // Only movements with a sale nature are kept.
            movimentacoesFiltradas.AddRange(movimentacoes.Where(x => x.IsNaturezaVenda()).ToListEmptyWhenNull());

            // Same item rule as the other reports; with a group, items must also belong to one of
            // that group's products.
            var itens = string.IsNullOrEmpty(grupoReferencia) ? movimentacoesFiltradas.SelectMany(a => a.ItensBase.OfType<IItemDocumentoFiscal>().Where(z => !z.Cancelado && z.OperacaoFiscal.MovimentaEstoque && z.OperacaoFiscal.MovimentaFinanceiro)).ToListEmptyWhenNull() :
               movimentacoesFiltradas.SelectMany(a => a.ItensBase.OfType<IItemDocumentoFiscal>().Where(z => !z.Cancelado && z.OperacaoFiscal.MovimentaEstoque && z.OperacaoFiscal.MovimentaFinanceiro && produtosServicosEmpresa.Select(i => i.Id).Contains(z.ProdutoServicoEmpresaReferencia))).ToListEmptyWhenNull();

            // For each item the product is found by a linear search, and its cost is chosen by
            // tipoPrecoCusto at the item's DataHora through ObterPrecoCusto. Items whose product
            // was not loaded are dropped by the Where, and the rest are summed per subgroup:
            // quantity, sale total and Cmv (cost × quantity).
            var group = itens.Select(c => new
            {
                total = c.Total,
                quantidade = c.Quantidade,
                produtoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia),
                precoCusto = ObterPrecoCusto(tipoPrecoCusto, produtosServicosEmpresa.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia), c.DataHora),
                customTotal = ObterPrecoCusto(tipoPrecoCusto, produtosServicosEmpresa.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia), c.DataHora) * c.Quantidade,
                subGrupo = subGrupos.FirstOrDefault(s => s.Id == produtosServicosEmpresa.FirstOrDefault(x => x.Id == c.ProdutoServicoEmpresaReferencia)?.ProdutoServico?.SubGrupoReferencia)
            }).Where(x => x.produtoServicoEmpresa != null).GroupBy(x => new
            {
                x.subGrupo
            }).Select(x => new
            {
                x.Key.subGrupo,
                Quantidade = x.Sum(item => item.quantidade),
                Total = x.Sum(item => item.total),
                CustoUnitario = x.Sum(item => item.precoCusto),
                Cmv = x.Sum(item => item.customTotal)
            }).ToListEmptyWhenNull();

            // Both labels become "Sem grupo" when the subgroup is null. The percentages follow the
            // same formulas as ObterVendasPorGrupo, with PercentualMargem allowed to be negative.
            return group.Select(item => new VendasPorGrupoDto()
            {
                Quantidade = item.Quantidade,
                Total = item.Total,
                Subgrupo = item.subGrupo != null ? item.subGrupo.Descricao : "Sem grupo",
                Grupo = item.subGrupo != null ? item.subGrupo.GrupoDescricao : "Sem grupo",
                CustoTotal = item.Cmv,
                MargemContribuicao = item.Total - item.Cmv,
                Markup = item.Cmv > 0 ? (item.Total / item.Cmv - 1) * 100 : 0,
                PercentualCusto = group.Sum(x => x.Cmv) > 0 ? item.Cmv / group.Sum(x => x.Cmv) * 100 : 0,
                PercentualMargem = (group.Sum(x => x.Total) - group.Sum(x => x.Cmv)) != 0 ? (item.Total - item.Cmv) / (group.Sum(x => x.Total) - group.Sum(x => x.Cmv)) * 100 : 0,
                PercentualTotal = group.Sum(x => x.Total) > 0 ? item.Total / group.Sum(x => x.Total) * 100 : 0
            }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Returns null when the product or its ProdutoServico is missing, or when its subgroup
        /// reference is not a key of the dictionary; only ObterVendasPorDiaSemanaSubgrupo calls it.
        /// </summary>
        private static SubGrupo ObterSubGrupo(ProdutoServicoEmpresa produtoServicoEmpresa, IDictionary<ObjectId, SubGrupo> subGruposPorReferencia)
        {
            if (produtoServicoEmpresa?.ProdutoServico == null)
                return null;
            if (!subGruposPorReferencia.ContainsKey(produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia))
                return null;

            return subGruposPorReferencia[produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia];

        }

        /// <summary>
        /// Returns zero whenever the product or its Preco is null, before the cost type is looked
        /// at, so even CustoAtual gives zero for a product without a price.
        /// </summary>
        private decimal ObterPrecoCusto(int tipoPrecoCusto, ProdutoServicoEmpresa produtoServico, DateTime dataReferenciaPreco)
        {
            if (produtoServico?.Preco == null)
                return decimal.Zero;

            // The int is cast without a check; values that match no case fall through to the
            // current ValorCusto at the end.
            var tipoCusto = (TipoPrecoCustoRelatorio)tipoPrecoCusto;
            switch (tipoCusto)
            {
                case TipoPrecoCustoRelatorio.CustoAtual:
                    return produtoServico.ValorCusto;

                case TipoPrecoCustoRelatorio.CustoMedio:
                    // Average cost applies only when the product converts to ProdutoEmpresa and
                    // has a stock with ValorCustoMedio; otherwise the current ValorCusto is used.
                    return produtoServico.To<ProdutoEmpresa>()?.Estoque?.ValorCustoMedio ?? produtoServico.ValorCusto;

                case TipoPrecoCustoRelatorio.CustoUltimaCompra:
                    // Same fallback for the last purchase price: a null from the conversion, the
                    // stock or PrecoUltimaCompra gives ValorCusto.
                    var ultima = produtoServico.To<ProdutoEmpresa>()?.Estoque?.PrecoUltimaCompra;
                    return ultima ?? produtoServico.ValorCusto;
                case TipoPrecoCustoRelatorio.CustoAnteriorMovimentacao:
                    // Reads the history through PrecoReferencia, whereas ObterVendasPorGrupo
                    // passes Preco.Id to the same helper.
                    return RetornarPrecoCustoAnteriorADataMovimentacao(dataReferenciaPreco, produtoServico.PrecoReferencia);
            }

            return produtoServico.ValorCusto;
        }

        /// <summary>
        /// Sales per group, subgroup and weekday: each line carries the weekday's total, share,
        /// average per occurrence of that weekday in the range, and the subgroup's best day.
        /// </summary>
        public IEnumerable<VendasPorDiaSemanaSubgrupoDto> ObterVendasPorDiaSemanaSubgrupo(DateTime dataInicial, DateTime dataFinal, string subGrupoReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // The product filter is one subgroup when given (its reference must be a valid
            // ObjectId string), or all products otherwise.
            var produtosServicosPorFiltro = !string.IsNullOrEmpty(subGrupoReferencia)
                    ? ProdutoServicoSpecifications.PorSubGrupo(ObjectId.Parse(subGrupoReferencia))
                    : EntitySpecification<ProdutoServico>.All();

            // consolidado loads products without user scope; otherwise products are scoped to the
            // user.
            var produtosEmpresa = consolidado ? _produtoServicoEmpresaRepositoryRead.Find(produtosServicosPorFiltro).ToListEmptyWhenNull()
                                                      : _produtoServicoEmpresaRepositoryRead.Find(produtosServicosPorFiltro, usuarioIdentity).ToListEmptyWhenNull();

            // GroupBy with First tolerates duplicate product ids and keeps the first one, where a
            // plain ToDictionary would throw.
            var produtosPorReferencia = produtosEmpresa
                .GroupBy(x => x.Id)
                .ToDictionary(x => x.Key, x => x.First());

            // Loads only the distinct subgroups referenced by products that have a ProdutoServico,
            // deduplicated by id in the same way.
            var subGruposPorReferencia = _subGrupoRepositoryRead.GetIn(x => x.Id, produtosEmpresa.Where(x => x.ProdutoServico != null).Select(x => x.ProdutoServico.SubGrupoReferencia).Distinct().ToListEmptyWhenNull()).ToListEmptyWhenNull()
                    .GroupBy(x => x.Id)
                    .ToDictionary(x => x.Key, x => x.First());

            // Concluded sale documents of the seven types within the date-hour range, scoped by
            // company unless consolidado.
            var filtro = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorDataHoraEmissao(MovimentacaoSpecification.PorSituacaoConcluido(!consolidado ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntitySpecification<Movimentacao>.Ativo()), dataInicial, dataFinal),
                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(MovimentacaoSpecification.OrPorTipo<RegistroVenda>(MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>()))))))
                );

            // The product restriction is added only for a single subgroup; otherwise all sale
            // documents load and items are matched against produtosPorReferencia below.
            if (!string.IsNullOrEmpty(subGrupoReferencia))
                filtro = MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(filtro, produtosEmpresa.Select(x => x.Id).ToListEmptyWhenNull());

            var movimentacoes = _movimentacaoRepositoryRead.Find(filtro).ToListEmptyWhenNull();
            var movimentacoesFiltradas = new List<Movimentacao>();
            // Only movements with a sale nature are kept.
            movimentacoesFiltradas.AddRange(movimentacoes.Where(x => x.IsNaturezaVenda()).ToListEmptyWhenNull());

            // Items of products not in produtosPorReferencia are skipped by ContainsKey, which is
            // why the indexer in the projection cannot miss. The weekday comes from the movement's
            // DataHoraEmissao, and its Id is carried so that sales can be counted.
            var vendasSubGrupoPersistencia = movimentacoesFiltradas
                .SelectMany(movimentacao => movimentacao.ItensBase.OfType<IItemDocumentoFiscal>()
                    .Where(item => !item.Cancelado &&
                                   item.OperacaoFiscal.MovimentaEstoque &&
                                   item.OperacaoFiscal.MovimentaFinanceiro &&
                                   produtosPorReferencia.ContainsKey(item.ProdutoServicoEmpresaReferencia))
                    .Select(item => new
                    {
                        Quantidade = item.Quantidade,
                        Total = item.Total,
                        DataHoraEmissao = movimentacao.DataHoraEmissao,
                        MovimentacaoReferencia = movimentacao.Id,
                        SubGrupo = ObterSubGrupo(
                            produtosPorReferencia[item.ProdutoServicoEmpresaReferencia],
                            subGruposPorReferencia)
                    })).ToListEmptyWhenNull();

            // The result is indexed by DayOfWeek below to give OcorrenciasDia and the average per
            // day.
            var ocorrenciasDiaSemana = dataInicial.ContarOcorrenciasDiaDaSemana(dataFinal);

            // Null subgroups are grouped as "Sem grupo" / "Sem subgrupo". QuantidadeVendas counts
            // distinct movements, so one sale with two items of the same subgroup on a Monday
            // counts once.
            var dias = vendasSubGrupoPersistencia
                .GroupBy(x => new { Grupo = (x.SubGrupo != null) ? x.SubGrupo.GrupoDescricao : "Sem grupo", Subgrupo = (x.SubGrupo != null) ? x.SubGrupo.Descricao : "Sem subgrupo", DayOfWeek = x.DataHoraEmissao.DayOfWeek })
                .Select(x => new { x.Key.Grupo, x.Key.Subgrupo, x.Key.DayOfWeek, Total = x.Sum(item => item.Total), Quantidade = x.Sum(item => item.Quantidade), QuantidadeVendas = x.Select(item => item.MovimentacaoReferencia).Distinct().Count() }).ToListEmptyWhenNull();

            var result = new List<VendasPorDiaSemanaSubgrupoDto>();

            // Lines are produced only for weekdays that had sales in each group and subgroup pair.
            foreach (var subGrupo in dias.GroupBy(x => new { x.Grupo, x.Subgrupo }))
            {
                // The subgroup's total over all its weekdays is the base of PercentualTotal.
                var totalSubGrupo = subGrupo.Sum(x => x.Total);
                // The best day has the highest total; on a tie the day with the lower
                // ObterOrdemDiaDaSemana wins.
                var melhorDia = subGrupo.OrderByDescending(x => x.Total).ThenBy(x => x.DayOfWeek.ObterOrdemDiaDaSemana()).First();
                // Example: a Monday total of 300 in a subgroup total of 1200, with 3 Mondays
                // counted in the range, gives PercentualTotal 25 and TotalMedioPorDia 100.
                result.AddRange(subGrupo.Select(item => new VendasPorDiaSemanaSubgrupoDto
                {
                    Grupo = subGrupo.Key.Grupo,
                    Subgrupo = subGrupo.Key.Subgrupo,
                    GrupoSubgrupo = $"{subGrupo.Key.Grupo} - {subGrupo.Key.Subgrupo}",
                    DiaSemana = item.DayOfWeek.ObterDescricaoDiaDaSemana(),
                    DiaSemanaOrdem = item.DayOfWeek.ObterOrdemDiaDaSemana(),
                    Quantidade = item.Quantidade,
                    QuantidadeVendas = item.QuantidadeVendas,
                    Total = item.Total,
                    PercentualTotal = totalSubGrupo > 0 ? item.Total / totalSubGrupo * 100 : 0,
                    OcorrenciasDia = ocorrenciasDiaSemana[item.DayOfWeek],
                    TotalMedioPorDia = ocorrenciasDiaSemana[item.DayOfWeek]  > 0 ? item.Total / ocorrenciasDiaSemana[item.DayOfWeek] : 0,
                    MelhorDia = melhorDia.DayOfWeek.ObterDescricaoDiaDaSemana()
                }));
            }

            // Sorted by group, then subgroup, then weekday order, so each subgroup's days appear
            // together.
            return result.OrderBy(x => x.Grupo).ThenBy(x => x.Subgrupo).ThenBy(x => x.DiaSemanaOrdem).ToListEmptyWhenNull();
        }
    }
}
