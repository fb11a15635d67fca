/*
 * Assembles cash-flow views for a date range, a company and an optional account. It composes query
 * specifications, sends them to read repositories for payable installments, receivable
 * installments and account movements, and feeds the results into the FluxoCaixa builder chain.
 * ObterFluxoCaixa builds one period with balance, pending items, post-dated cheques and overdue
 * totals, and Obter projects that result to a DTO. ObterFluxoCaixaPendente builds the same period
 * without the overdue totals. ObterFluxosCaixaCompletosMensais queries a whole year once and
 * slices the results into twelve monthly flows in memory.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using System.Linq;
using System.Collections.Generic;
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class FluxoCaixaAppService : IFluxoCaixaAppService
    {
        /// <summary>
        /// Read-only repositories supplied by the constructor; none of them is written to by this
        /// class, and all methods read their filters from the FluxoCaixa being built rather than
        /// from fields.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _pagamentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;

        public FluxoCaixaAppService(IParcelaRepositoryRead<ParcelaPagamento> pagamentoRepositoryRead, IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead, IMovimentoContaRepositoryRead movimentoContaRepositoryRead)
        {
            _pagamentoRepositoryRead = pagamentoRepositoryRead;
            _recebimentoRepositoryRead = recebimentoRepositoryRead;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
        }

        /// <summary>
        /// Builds the full single-period flow through ObterFluxoCaixa and returns only its DTO
        /// projection, so DTO callers get the same numbers as domain callers.
        /// </summary>
        public FluxoCaixaDto Obter(FluxoCaixaBaseDto fluxoCaixaBaseDto)
        {
            var fluxoCaixa = ObterFluxoCaixa(fluxoCaixaBaseDto);

            return FluxoCaixaProjection.ProjectedAsDto(fluxoCaixa);
        }

        /// <summary>
        /// The builder is configured with dates, consolidation flag, company and account first
        /// because every Obter* helper below reads those values back from it to build its filters.
        /// </summary>
        public FluxoCaixa ObterFluxoCaixa(FluxoCaixaBaseDto fluxoCaixaBaseDto)
        {
            var fluxoCaixa = FluxoCaixa.Criar()
                                       .ComDataInicial(fluxoCaixaBaseDto.DataInicial)
                                       .ComDataFinal(fluxoCaixaBaseDto.DataFinal)
                                       .ComItensConsolidados(fluxoCaixaBaseDto.Consolidado)
                                       .ComEmpresa(fluxoCaixaBaseDto.IdEmpresa)
                                       .ComConta(fluxoCaixaBaseDto.ContaId);

            // Each helper issues its own repository call, so one flow costs up to nine queries;
            // payments and receipts both go through ComItensPendentes, once each, in that order.
            return fluxoCaixa.ComSaldo(ObterSaldo(fluxoCaixa))
                             .ComItensPendentes(ObterPagamentos(fluxoCaixa))
                             .ComItensPendentes(ObterRecebimentos(fluxoCaixa))
                             .ComItensChequeEmitidoPreDatado(ObterChequesEmitidos(fluxoCaixa))
                             .ComItensChequeRecebidoPreDatado(ObterChequesRecebidos(fluxoCaixa))
                             .ComValorAtrasoPagar(ObterValorAtrasadoPagar(fluxoCaixa))
                             .ComValorAtrasoPagarCorrigido(ObterValorAtrasadoPagarCorrigido(fluxoCaixa))
                             .ComValorAtrasoReceber(ObterValorAtrasadoReceber(fluxoCaixa))
                             .ComValorAtrasoReceberCorrigido(ObterValorAtrasadoReceberCorrigido(fluxoCaixa))
                             .Build();
        }

        /// <summary>
        /// Pending payable installments that are active for the company, due between DataInicial
        /// and DataFinal, and restricted to the account when one is set.
        /// </summary>
        private IEnumerable<FluxoCaixaItemValor> ObterPagamentos(FluxoCaixa fluxoCaixa)
        {
            // Specifications are nested inside out: company filter, then due-date range, then
            // pending situation, then account; when Consolidado is set the company argument is
            // string.Empty instead of EmpresaReferencia, and without an account the account
            // argument is string.Empty.
            var dataParcelaSpecification = ParcelaPagamentoSpecifications.PorConta(
                ParcelaPagamentoSpecifications.PorSituacaoPendente(
                    ParcelaPagamentoSpecifications.PorVencimento(
                        ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia), 
                        fluxoCaixa.DataInicial, 
                        fluxoCaixa.DataFinal)), 
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            return _pagamentoRepositoryRead.ObterItensFluxoCaixa(dataParcelaSpecification);
        }

        /// <summary>
        /// Mirror of ObterPagamentos for receivable installments, with the same filter nesting and
        /// the same empty-string choices for consolidation and account.
        /// </summary>
        private IEnumerable<FluxoCaixaItemValor> ObterRecebimentos(FluxoCaixa fluxoCaixa)
        {
            var dataParcelaSpecification = ParcelaRecebimentoSpecifications.PorConta(
                ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                    ParcelaRecebimentoSpecifications.PorVencimento(
                        ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia), 
                        fluxoCaixa.DataInicial, 
                        fluxoCaixa.DataFinal)),
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            return _recebimentoRepositoryRead.ObterItensFluxoCaixa(dataParcelaSpecification);
        }

        /// <summary>
        /// Pending received cheques whose post-dated date falls between DataInicial and DataFinal,
        /// filtered by company unless consolidated.
        /// </summary>
        private IEnumerable<FluxoCaixaItemValor> ObterChequesRecebidos(FluxoCaixa fluxoCaixa)
        {
            // When an account is selected, cheques are left out entirely rather than filtered by
            // account, so an account-specific flow never shows post-dated cheques.
            if (fluxoCaixa.PossuiConta)
                return Enumerable.Empty<FluxoCaixaItemValor>();

            // Filters are nested as company, then post-dated range, then SituacaoCheque.Pendente,
            // then the cheque type, so only pending cheques of this type in the period remain.
            var dataChequeSpecification = ChequeSpecification.PorTipo<ChequeRecebido, ChequeRecebido>(
                                        ChequeSpecification.PorSituacao<ChequeRecebido>(
                                        ChequeSpecification.PorDataPreDatado<ChequeRecebido>(
                                                 EntityEmpresaSpecification<ChequeRecebido>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty: fluxoCaixa.EmpresaReferencia), 
                                                 fluxoCaixa.DataInicial, 
                                                 fluxoCaixa.DataFinal),
                                                 SituacaoCheque.Pendente));

            return _recebimentoRepositoryRead.ObterItensFluxoCaixa(dataChequeSpecification);
        }

        /// <summary>
        /// Same as ObterChequesRecebidos but for issued cheques, including the early empty result
        /// when an account is selected.
        /// </summary>
        private IEnumerable<FluxoCaixaItemValor> ObterChequesEmitidos(FluxoCaixa fluxoCaixa)
        {
            if (fluxoCaixa.PossuiConta)
                return Enumerable.Empty<FluxoCaixaItemValor>();

            var dataChequeSpecification = ChequeSpecification.PorTipo<ChequeEmitido, ChequeEmitido>(
                                        ChequeSpecification.PorSituacao<ChequeEmitido>(
                                        ChequeSpecification.PorDataPreDatado<ChequeEmitido>(
                                                 EntityEmpresaSpecification<ChequeEmitido>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia), 
                                                 fluxoCaixa.DataInicial, 
                                                 fluxoCaixa.DataFinal),
                                                 SituacaoCheque.Pendente));

            return _recebimentoRepositoryRead.ObterItensFluxoCaixa(dataChequeSpecification);
        }

        /// <summary>
        /// Sums every balance row returned by ObterSaldo after narrowing in memory; no date filter
        /// is applied, so the result does not depend on the flow's period.
        /// </summary>
        private decimal ObterSaldo(FluxoCaixa fluxoCaixa)
        {
            var saldos = _movimentoContaRepositoryRead.ObterSaldo();

            // The company match compares the row's EmpresaReferencia as a string with the flow's
            // EmpresaReferencia, so both must use the same text form to match.
            if (!fluxoCaixa.Consolidado)
                saldos = saldos.Where(x => x.EmpresaReferencia.ToString().Equals(fluxoCaixa.EmpresaReferencia)).ToListEmptyWhenNull();

            // Account narrowing runs after the company narrowing, so a non-consolidated flow with
            // an account keeps only rows matching both.
            if (fluxoCaixa.PossuiConta)
                saldos = saldos.Where(x => x.ContaReferencia.Equals(fluxoCaixa.ContaReferencia)).ToListEmptyWhenNull();

            // An empty list sums to 0; for example rows of 300 and -120 left after filtering give
            // a balance of 180.
            return saldos.Sum(x => x.Valor);
        }

        /// <summary>
        /// Overdue payable total: pending, active installments due before DataSaldoAnterior with no
        /// lower date bound, summed by Valor; for example overdue items of 100 and 50 give 150.
        /// </summary>
        private decimal ObterValorAtrasadoPagar(FluxoCaixa fluxoCaixa)
        {
            var parcelaSpecification = ParcelaPagamentoSpecifications.PorConta(
                ParcelaPagamentoSpecifications.PorVencimentoMenorQue(
                    ParcelaPagamentoSpecifications.PorSituacaoPendente(
                        ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia)),
                        fluxoCaixa.DataSaldoAnterior), 
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            var itensFluxoCaixa = _pagamentoRepositoryRead.ObterItensFluxoCaixa(parcelaSpecification);

            return itensFluxoCaixa.Sum(x => x.Valor);
        }

        /// <summary>
        /// Runs the same query as ObterValorAtrasadoPagar again but sums ValorCorrigido, so changes
        /// to the filter must be made in both methods to keep the pair consistent.
        /// </summary>
        private decimal ObterValorAtrasadoPagarCorrigido(FluxoCaixa fluxoCaixa)
        {
            var parcelaSpecification = ParcelaPagamentoSpecifications.PorConta(
                ParcelaPagamentoSpecifications.PorVencimentoMenorQue(
                    ParcelaPagamentoSpecifications.PorSituacaoPendente(
                        ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia)),
                        fluxoCaixa.DataSaldoAnterior),
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            var itensFluxoCaixa = _pagamentoRepositoryRead.ObterItensFluxoCaixa(parcelaSpecification);

            return itensFluxoCaixa.Sum(x => x.ValorCorrigido);
        }

        /// <summary>
        /// Overdue receivable total, built like ObterValorAtrasadoPagar but over receivable
        /// installments and summed by Valor.
        /// </summary>
        private decimal ObterValorAtrasadoReceber(FluxoCaixa fluxoCaixa)
        {
            var parcelaSpecification = ParcelaRecebimentoSpecifications.PorConta(
                ParcelaRecebimentoSpecifications.PorVencimentoMenorQue(
                    ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                        ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia)),
                        fluxoCaixa.DataSaldoAnterior),
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            var itensFluxoCaixa = _recebimentoRepositoryRead.ObterItensFluxoCaixa(parcelaSpecification);

            return itensFluxoCaixa.Sum(x => x.Valor);
        }

        /// <summary>
        /// Same query as ObterValorAtrasadoReceber, summed by ValorCorrigido instead of Valor.
        /// </summary>
        private decimal ObterValorAtrasadoReceberCorrigido(FluxoCaixa fluxoCaixa)
        {
            var parcelaSpecification = ParcelaRecebimentoSpecifications.PorConta(
                ParcelaRecebimentoSpecifications.PorVencimentoMenorQue(
                    ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                        ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia)),
                        fluxoCaixa.DataSaldoAnterior),
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            var itensFluxoCaixa = _recebimentoRepositoryRead.ObterItensFluxoCaixa(parcelaSpecification);

            return itensFluxoCaixa.Sum(x => x.ValorCorrigido);
        }

        /// <summary>
        /// Builds the single-period flow with balance, pending installments and post-dated cheques,
        /// but sets none of the four overdue totals.
        /// </summary>
        public FluxoCaixa ObterFluxoCaixaPendente(FluxoCaixaBaseDto fluxoCaixaBaseDto)
        {
            var fluxoCaixa = CriarFluxoCaixa(fluxoCaixaBaseDto.DataInicial, fluxoCaixaBaseDto.DataFinal, fluxoCaixaBaseDto);

            return fluxoCaixa.ComSaldo(ObterSaldo(fluxoCaixa))
                             .ComItensPendentes(ObterPagamentos(fluxoCaixa))
                             .ComItensPendentes(ObterRecebimentos(fluxoCaixa))
                             .ComItensChequeEmitidoPreDatado(ObterChequesEmitidos(fluxoCaixa))
                             .ComItensChequeRecebidoPreDatado(ObterChequesRecebidos(fluxoCaixa))
                             .Build();
        }

        /// <summary>
        /// Returns twelve flows, one per calendar month of DataInicial's year; the year is the only
        /// part of DataInicial and DataFinal that is used here.
        /// </summary>
        public IList<FluxoCaixa> ObterFluxosCaixaCompletosMensais(FluxoCaixaBaseDto fluxoCaixaBaseDto)
        {
            var ano = fluxoCaixaBaseDto.DataInicial.Year;

            // The full-year flow drives the all-situation installment queries, the cheque queries
            // and the balance.
            var fluxoCaixaCompleto = CriarFluxoCaixa(new DateTime(ano, 1, 1), new DateTime(ano, 12, 31), fluxoCaixaBaseDto);
            // The pending flow starts on day 1 of December of the previous year, so a month's
            // overdue window that falls in that December still finds its pending items.
            var fluxoCaixaPendente = CriarFluxoCaixa(new DateTime(ano - 1, 12, 1), new DateTime(ano, 12, 31), fluxoCaixaBaseDto);

            // The balance is computed once and the same value is given to all twelve months.
            var saldo = ObterSaldo(fluxoCaixaCompleto);

            // Every query runs once here and is materialized with ToList, so the monthly loop
            // below filters in memory without touching the repositories again.
            var pagamentos = ObterPagamentosCompleto(fluxoCaixaCompleto).ToList();
            var recebimentos = ObterRecebimentosCompleto(fluxoCaixaCompleto).ToList();
            var pagamentosPendentes = ObterPagamentos(fluxoCaixaPendente).ToList();
            var recebimentosPendentes = ObterRecebimentos(fluxoCaixaPendente).ToList();
            var chequesEmitidos = ObterChequesEmitidos(fluxoCaixaCompleto).ToList();
            var chequesRecebidos = ObterChequesRecebidos(fluxoCaixaCompleto).ToList();

            // Months 1 to 12 are mapped in order, so index 0 of the result is January.
            return Enumerable.Range(1, 12)
                             .Select(mes =>
                                        {
                                            // DaysInMonth sets the real last day, for example day
                                            // 28 or 29 for February depending on the year.
                                            var fluxoCaixaMensal = CriarFluxoCaixa(new DateTime(ano, mes, 1), new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes)), fluxoCaixaBaseDto);

                                            // The overdue window starts on day 1 of the month
                                            // holding the month flow's DataSaldoAnterior; for
                                            // example a DataSaldoAnterior on day 28 gives a window
                                            // from day 1 to day 28 of that month.
                                            var dataParaCalcularAtraso = new DateTime(fluxoCaixaMensal.DataSaldoAnterior.Year, fluxoCaixaMensal.DataSaldoAnterior.Month, 1);

                                            var fluxoCaixaPendenteAtraso = CriarFluxoCaixa(dataParaCalcularAtraso, fluxoCaixaMensal.DataSaldoAnterior, fluxoCaixaBaseDto);

                                            // Overdue amounts here cover only pending items due
                                            // inside that one-month window, unlike
                                            // ObterValorAtrasadoPagar, which takes every pending
                                            // item due before DataSaldoAnterior.
                                            var pagamentosAtraso = NoPeriodo(pagamentosPendentes, fluxoCaixaPendenteAtraso);
                                            var recebimentosAtraso = NoPeriodo(recebimentosPendentes, fluxoCaixaPendenteAtraso);

                                            // Both the all-situation items and the pending items
                                            // of the month are passed to the builder, through
                                            // ComItens and ComItensPendentes respectively.
                                            return fluxoCaixaMensal.ComSaldo(saldo)
                                                .ComItens(NoPeriodo(pagamentos, fluxoCaixaMensal))
                                                .ComItensPendentes(NoPeriodo(pagamentosPendentes, fluxoCaixaMensal))
                                                .ComItens(NoPeriodo(recebimentos, fluxoCaixaMensal))
                                                .ComItensPendentes(NoPeriodo(recebimentosPendentes, fluxoCaixaMensal))
                                                .ComItensChequeEmitidoPreDatado(NoPeriodo(chequesEmitidos, fluxoCaixaMensal))
                                                .ComItensChequeRecebidoPreDatado(NoPeriodo(chequesRecebidos, fluxoCaixaMensal))

                                                .ComValorAtrasoPagar(pagamentosAtraso.Sum(x => x.Valor))
                                                .ComValorAtrasoPagarCorrigido(pagamentosAtraso.Sum(x => x.ValorCorrigido))
                                                .ComValorAtrasoReceber(recebimentosAtraso.Sum(x => x.Valor))
                                                .ComValorAtrasoReceberCorrigido(recebimentosAtraso.Sum(x => x.ValorCorrigido))
                                                .Build();
                                        })
                             .ToList();
        }

        /// <summary>
        /// Keeps items whose Data lies within the flow's DataInicial and DataFinal, inclusive at
        /// both ends, and returns a new list so the shared source lists are never changed.
        /// </summary>
        private static List<FluxoCaixaItemValor> NoPeriodo(IEnumerable<FluxoCaixaItemValor> itens, FluxoCaixa fluxoCaixa)
        {
            return itens.Where(x => x.Data >= fluxoCaixa.DataInicial && x.Data <= fluxoCaixa.DataFinal)
                        .ToList();
        }

        /// <summary>
        /// Returns the configured builder without calling Build, so callers can use it as a filter
        /// holder and then add balance and items before building.
        /// </summary>
        private static FluxoCaixa CriarFluxoCaixa(DateTime dataInicial, DateTime dataFinal, FluxoCaixaBaseDto fluxoCaixaBaseDto)
        {
            return FluxoCaixa.Criar()
                             .ComDataInicial(dataInicial)
                             .ComDataFinal(dataFinal)
                             .ComItensConsolidados(fluxoCaixaBaseDto.Consolidado)
                             .ComEmpresa(fluxoCaixaBaseDto.IdEmpresa)
                             .ComConta(fluxoCaixaBaseDto.ContaId);
        }

        /// <summary>
        /// Like ObterPagamentos but without the pending-situation filter, so installments in any
        /// situation due within the period are returned.
        /// </summary>
        private IEnumerable<FluxoCaixaItemValor> ObterPagamentosCompleto(FluxoCaixa fluxoCaixa)
        {
            var dataParcelaSpecification = ParcelaPagamentoSpecifications.PorConta(
                    ParcelaPagamentoSpecifications.PorVencimento(
                        ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia),
                        fluxoCaixa.DataInicial,
                        fluxoCaixa.DataFinal),
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            return _pagamentoRepositoryRead.ObterItensFluxoCaixa(dataParcelaSpecification);
        }

        /// <summary>
        /// Receivable counterpart of ObterPagamentosCompleto: company, due-date range and account
        /// filters, with no situation filter.
        /// </summary>
        private IEnumerable<FluxoCaixaItemValor> ObterRecebimentosCompleto(FluxoCaixa fluxoCaixa)
        {
            var dataParcelaSpecification = ParcelaRecebimentoSpecifications.PorConta(
                ParcelaRecebimentoSpecifications.PorVencimento(
                        ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(fluxoCaixa.Consolidado ? string.Empty : fluxoCaixa.EmpresaReferencia),
                        fluxoCaixa.DataInicial,
                        fluxoCaixa.DataFinal),
                        fluxoCaixa.PossuiConta ? fluxoCaixa.ContaReferencia.ToString() : string.Empty);

            return _recebimentoRepositoryRead.ObterItensFluxoCaixa(dataParcelaSpecification);
        }
    }
}
