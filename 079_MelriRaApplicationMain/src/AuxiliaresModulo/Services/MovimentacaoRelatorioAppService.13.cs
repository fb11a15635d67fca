/*
 * Builds a PIS/COFINS summary for the user's company over a date range, split into incoming and
 * outgoing fiscal documents and totalled per tax situation code (CST). Two specifications fetch
 * concluded movements from the read repository, and the results are merged. Each document is then
 * classed as incoming or outgoing by its type. Non-cancelled product items are summed once grouped
 * by PIS code and once by COFINS code, and the two sets of rows are merged per code into the DTO
 * rows that are returned.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosAgg;
using System.Data;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Enumeradores;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Filters.MovimentacoesFiltro;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.GraficosVenda;
using System.Data.SqlClient;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Putso;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        #region Apurações
        /// <summary>
        /// Returns an object holding two lists, one for incoming and one for outgoing documents,
        /// each with one row per CST code. A date range with no concluded documents gives two empty
        /// lists.
        /// </summary>
        public MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ApuracaoPisCofinsDto ObterApuracoesPisCofins(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // This selects concluded incoming documents of the user's company. Purchase invoices
            // are filtered by their entry/exit date and electronic incoming invoices by their
            // issue date, so the same range can match different dates depending on the document
            // type.
            var specificationEntrada = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorSituacaoConcluido(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)),
                MovimentacaoSpecification.Or(
                    MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)),
                    MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal))));
            // This selects concluded documents of the same company issued in the range, leaving
            // out both incoming types fetched above.
            var specificationSaida = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorSituacaoConcluido(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)),
                    dataInicial, dataFinal),
                MovimentacaoSpecification.PorTipoDiferente<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>()));
            // Only movements that are fiscal documents go on. Other movement types matching the
            // specification are dropped here.
            var movimentacoes = _movimentacaoRepositoryRead.Find(specificationSaida).OfType<DocumentoFiscal>();
            // Union merges the two query results and removes duplicate entries. The later Where
            // clauses split this merged set by Tipo, not by which query returned each document.
            var turmaMovimentacoes = _movimentacaoRepositoryRead.Find(specificationEntrada).OfType<DocumentoFiscal>().Union(movimentacoes);
#pragma warning disable CS0618 // Type or member is obsolete
            // Incoming PIS rows are grouped by the PIS CST code. ValorContabil sums item totals.
            // If an item's PIS does not expose a base or a value, that item adds 0. The COFINS
            // fields are fixed at zero so these rows can be concatenated with the COFINS rows and
            // then summed.
            var entradas = turmaMovimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.NotaFiscalCompra || m.Tipo == TipoMovimentacao.NotaFiscalServico)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => !x.Cancelado))
                .GroupBy(item => item.PIS.CstPISCOFINS.Codigo)
                .Select(itens => new
                {
                    Cst = itens.Key,
                    ValorContabil = itens.Sum(i => i.Total),
                    ValorBasePis = itens.Sum(i => i.PIS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0),
                    ValorPis = itens.Sum(i => i.PIS.To<IValor>()?.Valor ?? 0),
                    ValorBaseCofins = 0m,
                    ValorCofins = 0m,
                }).ToList();

            // This mirrors the PIS pass but groups by the COFINS CST code, fills only the COFINS
            // fields, and leaves the PIS fields at zero.
            var entradasCofins = turmaMovimentacoes
                .Where(m => m.Tipo == TipoMovimentacao.NotaFiscalCompra || m.Tipo == TipoMovimentacao.NotaFiscalServico)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => !x.Cancelado))
                .GroupBy(item => item.COFINS.CstPISCOFINS.Codigo)
                .Select(itens => new
                {
                    Cst = itens.Key,
                    ValorContabil = itens.Sum(i => i.Total),
                    ValorBasePis = 0m,
                    ValorPis = 0m,
                    ValorBaseCofins = itens.Sum(i => i.COFINS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0),
                    ValorCofins = itens.Sum(i => i.COFINS.To<IValor>()?.Valor ?? 0),
                }).ToList();

            // The rows are merged per CST. Base and tax values are summed, because each row
            // carries zeros for the other tax. ValorContabil instead takes the first row's value,
            // since both passes counted the same items. For example, items totalling 100 and 50
            // under CST 01 for both taxes give 150 in each row, so the merged row shows 150, not
            // 300. When the PIS row exists, it comes first because Concat keeps the PIS rows ahead
            // of the COFINS rows.
            var apuracoesEntradas = entradas
                .Concat(entradasCofins)
                .GroupBy(apuracaoPisCofis => apuracaoPisCofis.Cst)
                .Select(apuracaoPisCofisAgrupado => new ApuracaoPisCofinsItemDto
                {
                    Cst = apuracaoPisCofisAgrupado.Key,
                    ValorContabil = apuracaoPisCofisAgrupado.FirstOrDefault()?.ValorContabil ?? 0,
                    ValorBasePis = apuracaoPisCofisAgrupado.Sum(a => a.ValorBasePis),
                    ValorPis = apuracaoPisCofisAgrupado.Sum(a => a.ValorPis),
                    ValorBaseCofins = apuracaoPisCofisAgrupado.Sum(a => a.ValorBaseCofins),
                    ValorCofins = apuracaoPisCofisAgrupado.Sum(a => a.ValorCofins)
                }).ToList();


            // Outgoing rows cover every document whose Tipo is neither a purchase nor a service
            // invoice. They are aggregated by PIS CST exactly as the incoming rows are.
            var saidas = turmaMovimentacoes
                .Where(m => m.Tipo != TipoMovimentacao.NotaFiscalCompra && m.Tipo != TipoMovimentacao.NotaFiscalServico)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => !x.Cancelado))
                .GroupBy(item => item.PIS.CstPISCOFINS.Codigo)
                .Select(itens => new
                {
                    Cst = itens.Key,
                    ValorContabil = itens.Sum(i => i.Total),
                    ValorBasePis = itens.Sum(i => i.PIS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0),
                    ValorPis = itens.Sum(i => i.PIS.To<IValor>()?.Valor ?? 0),
                    ValorBaseCofins = 0m,
                    ValorCofins = 0m,
                }).ToList();

            // This is the outgoing COFINS pass, grouped by the COFINS CST code.
            var saidasCofins = turmaMovimentacoes
                .Where(m => m.Tipo != TipoMovimentacao.NotaFiscalCompra && m.Tipo != TipoMovimentacao.NotaFiscalServico)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => !x.Cancelado))
                .GroupBy(item => item.COFINS.CstPISCOFINS.Codigo)
                .Select(itens => new
                {
                    Cst = itens.Key,
                    ValorContabil = itens.Sum(i => i.Total),
                    ValorBasePis = 0m,
                    ValorPis = 0m,
                    ValorBaseCofins = itens.Sum(i => i.COFINS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0),
                    ValorCofins = itens.Sum(i => i.COFINS.To<IValor>()?.Valor ?? 0),
                }).ToList();

            // The outgoing PIS and COFINS rows are merged per CST using the same first-row rule
            // for ValorContabil.
            var apuracoesSaidas = saidas
                .Concat(saidasCofins)
                .GroupBy(apuracaoPisCofis => apuracaoPisCofis.Cst)
                .Select(apuracaoPisCofisAgrupado => new ApuracaoPisCofinsItemDto
                {
                    Cst = apuracaoPisCofisAgrupado.Key,
                    ValorContabil = apuracaoPisCofisAgrupado.FirstOrDefault()?.ValorContabil ?? 0,
                    ValorBasePis = apuracaoPisCofisAgrupado.Sum(a => a.ValorBasePis),
                    ValorPis = apuracaoPisCofisAgrupado.Sum(a => a.ValorPis),
                    ValorBaseCofins = apuracaoPisCofisAgrupado.Sum(a => a.ValorBaseCofins),
                    ValorCofins = apuracaoPisCofisAgrupado.Sum(a => a.ValorCofins)
                }).ToList();
#pragma warning restore CS0618 // Type or member is obsolete

            // The obsolete-member warning is suppressed only around the aggregation queries above.
            return new ApuracaoPisCofinsDto
            {
                Entradas = apuracoesEntradas,
                Saidas = apuracoesSaidas
            };
        }
        #endregion
    }
}
