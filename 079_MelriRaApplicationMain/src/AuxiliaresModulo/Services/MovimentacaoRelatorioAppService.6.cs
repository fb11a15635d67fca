/*
 * Builds PIS/COFINS assessment report rows and single-movement summaries for the reporting
 * service. The detailed assessment method narrows completed, active movements of the user's
 * company by date filter and by a set of document types picked from the movement kind. It then
 * walks each movement's non-cancelled fiscal items, optionally filtering by fiscal operation and
 * by the CST codes of a federal tax profile, and flattens every surviving item into a row. The
 * summary method loads one movement and the company product records its items point to, then hands
 * both to the projection.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Repositories.MongoDb.Expressions;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        public IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDetalhadoDto> ObterItensApuracaoPisCofinsDetalhado(
            CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia,
            string tributacaoFederalReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The numeric filter code picks which movement date the date range is applied to.
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            ISpecification<Movimentacao> especificacaoMovimentacao = null;

            // Code 1 selects the outgoing document types (coupons, manual, electronic, service and
            // consumer invoices); code 2 selects the incoming purchase and electronic entry
            // invoices.
            switch (tipoMovimento.Codigo)
            {
                case 1:
                    especificacaoMovimentacao = MovimentacaoSpecification.PorTipo<CupomFiscal>().OrPorTipo<CupomFiscalEletronico>()
                        .OrPorTipo<NotaFiscalManual>().OrPorTipo<NotaFiscalEletronicaSaida>().OrPorTipo<NotaFiscalServico>().OrPorTipo<NotaFiscalConsumidorEletronica>();
                    break;
                case 2:
                    especificacaoMovimentacao = MovimentacaoSpecification.PorTipo<NotaFiscalCompra>().OrPorTipo<NotaFiscalEletronicaEntrada>();
                    break;
            }

            // Company, active-state, concluded-state and date conditions are composed first, then
            // ANDed with the document-type condition chosen above.
            var especificacao = MovimentacaoSpecification
                .PorData(MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                tipoFiltroData, dataInicial, dataFinal).And(especificacaoMovimentacao);

            // The query is materialized once so the per-movement loop works on loaded entities
            // rather than re-querying.
            var movimentacoes = _movimentacaoRepositoryRead.Find(especificacao).ToList();

            var lista = new List<ItemRelatorioApuracaoPisCofinsBaseDetalhadoDto>();
            foreach (var movimentacao in movimentacoes)
            {
                // Only items exposing fiscal data are considered, and cancelled ones never reach
                // the report.
                var itens = movimentacao.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado);

                if (!string.IsNullOrEmpty(operacaoFiscalReferencia))
                    itens = itens.Where(x => x.OperacaoFiscal.Id.Equals(operacaoFiscalReferencia.TryParseReferencia()));

                if (!string.IsNullOrEmpty(tributacaoFederalReferencia))
                {
                    // The tax profile is fetched by id so its configured PIS and COFINS CST codes
                    // can serve as the filter.
                    var tributacao = _tributacaoFederalRepositoryRead.GetOneBy(x => x.Id, tributacaoFederalReferencia.TryParseReferencia());
                    switch (tipoMovimento.Codigo)
                    {
                        // For code 1 the item must match the profile's outgoing PIS and COFINS
                        // CSTs together, e.g. item PIS 01 and COFINS 01 against profile 01/01
                        // passes, while PIS 01 with COFINS 06 is dropped.
                        case 1:
                            itens = itens.Where(x => x.PIS.CstPISCOFINS.Codigo.Equals((tributacao.TributacaoPisCofins.PISSaida as PISCOFINS).CstPISCOFINS.Codigo)
                                            && x.COFINS.CstPISCOFINS.Codigo.Equals((tributacao.TributacaoPisCofins.COFINSSaida as PISCOFINS).CstPISCOFINS.Codigo));
                            break;
                        // Any code other than 1 compares against the profile's incoming PIS and
                        // COFINS CSTs.
                        default:
                            itens = itens.Where(x => x.PIS.CstPISCOFINS.Codigo.Equals((tributacao.TributacaoPisCofins.PISEntrada as PISCOFINS).CstPISCOFINS.Codigo)
                                        && x.COFINS.CstPISCOFINS.Codigo.Equals((tributacao.TributacaoPisCofins.COFINSEntrada as PISCOFINS).CstPISCOFINS.Codigo));
                            break;
                    }
                }

                foreach (var item in itens)
                {
                    // One row per item; values reached through product-only or rate/value views
                    // fall back to 0 when the conversion yields null, and text fields become empty
                    // instead of null.
                    lista.Add(new ItemRelatorioApuracaoPisCofinsBaseDetalhadoDto()
                    {
                        Numero = movimentacao.Numero,
                        DataEmissao = movimentacao.DataHoraEmissao,
                        Cst = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.SituacaoTributaria.Codigo ?? 0,
                        PercentualIcms = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0,
                        PercentualCofins = item.COFINS.To<IAliquota>()?.Percentual ?? 0,
                        PercentualPis = item.PIS.To<IAliquota>()?.Percentual ?? 0,
                        CodigoInterno = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        NcmNbs = item.To<IItemDocumentoAuxiliarProduto>()?.NCMNBS.Codigo.ToStringEmptyWhenNull(),
                        Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        ValorCofins = item.COFINS.To<IValor>()?.Valor ?? 0,
                        ValorPis = item.PIS.To<IValor>()?.Valor ?? 0,
                        TotalBruto = item.TotalBruto,
                        TotalLiquido = item.Total
                    });
                }
            }

            return lista;
        }

        /// <summary>
        /// Returns the report header projection for one movement, using the given cost-price type.
        /// </summary>
        public MovimentacaoRelatorioBaseDto ObterResumoPorMovimentacao(string movimentacaoReferencia, int tipoPrecoCusto)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetById(movimentacaoReferencia.TryParseReferencia());
            // Duplicate product references are collapsed so each company product is requested
            // once.
            var produtosServicosEmpresasReferenciasIds = movimentacao.ItensBase.Select(i => i.ProdutoServicoEmpresaReferencia).Distinct();

            // All referenced company products are loaded in a single query by id set.
            var produtosServicosEmpresasCadastrados = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, produtosServicosEmpresasReferenciasIds);


            // An empty string is passed as the projection's second argument, alongside the
            // movement, price type and loaded products.
            return MovimentacaoProjection.ProjectedAsMovimentacaoRelatorioBaseDto(movimentacao, string.Empty, tipoPrecoCusto, produtosServicosEmpresasCadastrados);
        }

    }
}
