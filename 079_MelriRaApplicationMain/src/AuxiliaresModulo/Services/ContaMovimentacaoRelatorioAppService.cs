/*
 * Builds the data behind several financial reports: cash flow, cash book, monthly cash book
 * summary, account balance, daily summary and financial summary. It reads installments, account
 * movements, stock movements, accounts, cost centers, chart of accounts, people and cheques
 * through injected read repositories. Each public method builds its filters by nesting
 * specification calls, runs them, and projects the results into report DTOs. The `consolidado`
 * flag switches the base filter between all active records and active records of the user's
 * company. Account balances pair a period result from ObterSaldo or ObterSaldoConsolidado with a
 * day balance from ObterSaldoDia. ObterListaMovimentoConta is the shared helper that loads one
 * account's movements and attaches their people.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.MovimentosConta;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Auditing.Entry;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using System.Collections;
using MelriRa.Domain.Core.ValueObjects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Enums;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Keeps no state besides the repositories set in the constructor, so calls do not depend on
    /// each other or on their order.
    /// </summary>
    public class ContaMovimentacaoRelatorioAppService : IContaMovimentacaoRelatorioAppService
    {

        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Tree repositories for cost centers and chart of accounts; they are read whole with
        /// GetAll for the cash book projections and looked up by code list for manual entries.
        /// </summary>
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Cheques are only queried by ObterLivroCaixaComDadosEspeciePagamento; the other cash book
        /// passes an empty cheque sequence instead.
        /// </summary>
        private readonly IRepositoryRead<Cheque>_chequeRepositoryRead;

        /// <summary>
        /// Stores each injected repository in its field; the movement-account argument ends up in
        /// _movimentoContaRepositoryRead.
        /// </summary>
        public ContaMovimentacaoRelatorioAppService(
            IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
            IMovimentoContaRepositoryRead mmovimentoContaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<Cheque> chequeRepositoryRead)
        {
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _movimentoContaRepositoryRead = mmovimentoContaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _chequeRepositoryRead = chequeRepositoryRead;
        }

        /// <summary>
        /// Returns, for one account, the pending receivable and payable installments due in the
        /// range, their totals and the account's balance, then lets the DTO derive its final
        /// balance through CalcularSaldoFinal.
        /// </summary>
        public async Task<FluxoContaDto> ObterFluxoConta(DateTime dataInicial, DateTime dataFinal,
            bool consolidado, string contaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Filters are nested inside-out: base activity filter (all companies when consolidado,
            // else the user's company), then the account, then due date between dataInicial.Date
            // and HelperDate.ToFinalDia(dataFinal), then pending situation. Because of .Date, a
            // dataInicial carrying a time such as 15:30 still includes installments due earlier
            // that same day.
            var parcelasRecebimentoSpecification = ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                ParcelaRecebimentoSpecifications.PorVencimento(
                    ParcelaRecebimentoSpecifications.PorConta(
                        consolidado
                            ? EntitySpecification<ParcelaRecebimento>.Ativo()
                            : EntityEmpresaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(
                                usuarioIdentity.IdEmpresa), contaReferencia), dataInicial.Date,
                    HelperDate.ToFinalDia(dataFinal)));

            var recebimentos = _parcelaRecebimentoRepositoryRead.Find(parcelasRecebimentoSpecification);

            // Same nesting as the receivables filter, applied to payable installments so both
            // sides of the flow cover the same company scope and due-date window.
            var parcelasPagamentoSpecification = ParcelaPagamentoSpecifications.PorSituacaoPendente(
                ParcelaPagamentoSpecifications.PorVencimento(
                    ParcelaPagamentoSpecifications.PorConta(
                        consolidado
                            ? EntitySpecification<ParcelaPagamento>.Ativo()
                            : EntityEmpresaSpecification<ParcelaPagamento>.AtivoPorEmpresa(
                                usuarioIdentity.IdEmpresa), contaReferencia), dataInicial.Date,
                    HelperDate.ToFinalDia(dataFinal)));

            var pagamentos = _parcelaPagamentoRepositoryRead.Find(parcelasPagamentoSpecification);

            // Loads the period balance of every account in the range; the consolidated call takes
            // no company, the other is limited to the user's company.
            var resultSaldo = consolidado
                ? await _movimentoContaRepositoryRead.ObterSaldoConsolidado(dataInicial.Date,
                    HelperDate.ToFinalDia(dataFinal))
                : await _movimentoContaRepositoryRead.ObterSaldo(dataInicial.Date, HelperDate.ToFinalDia(dataFinal),
                    usuarioIdentity.IdEmpresa);

            // contaReferencia is parsed as a MongoDB ObjectId for the comparison, so a string that
            // is not a valid ObjectId makes Parse throw.
            var contaMovimentacaoAtual =
                resultSaldo.FirstOrDefault(x => x.Id.Equals(ObjectId.Parse(contaReferencia)));


            // Pagar and Receber add ValorTotal over the installments found; Sum over an empty
            // result gives 0, so an account with nothing pending shows zero on that side.
            return new FluxoContaDto
            {
                SaldoAtual = contaMovimentacaoAtual.Saldo,
                Pagar = pagamentos.Sum(p => p.ValorTotal),
                Receber = recebimentos.Sum(r => r.ValorTotal),
                Pagamentos = PagamentoProjection.ProjectedAsCollectionDto(pagamentos),
                Recebimentos = RecebimentoProjection.ProjectedAsCollectionDto(recebimentos)
            }.CalcularSaldoFinal();
        }

        /// <summary>
        /// Builds one cash book per account: its movements in the range, optionally narrowed by
        /// chart of accounts and cost center, with initial, final and current balances. An empty
        /// contasReferencia selects every active account, with no company filter on the accounts
        /// themselves.
        /// </summary>
        public async Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixa(DateTime dataInicial, DateTime dataFinal,
           IEnumerable<string> contasReferencia, string planoContaReferencia, string centroCustoReferencia, bool consolidado,
            IUsuarioIdentity usuarioIdentity)
        {
            var spec = !contasReferencia.Any()
                ? EntitySpecification<Conta>.Ativo()
                : ContaSpecification.PorIds(contasReferencia);

            var contas = _contaRepositoryRead.Find(spec);
            // Cost centers and chart of accounts are loaded once and handed to the projection of
            // every account, so each movement can resolve its codes without further queries per
            // account.
            var contasCentroCusto = _centroCustoRepositoryRead.GetAll();
            var contasPlanoConta = _planoContaRepositoryRead.GetAll();


            // Pairs each account with its movement list; ObterListaMovimentoConta runs its own
            // movement and person queries for every account.
            var movimentosConta = contas.Select(conta =>
            {
                var listaMovimentoConta = ObterListaMovimentoConta(dataInicial, dataFinal, conta.Id,
                    planoContaReferencia, centroCustoReferencia, consolidado, usuarioIdentity);

                return new KeyValuePair<Conta, IEnumerable<MovimentoConta>>(conta, listaMovimentoConta);
            }).ToListEmptyWhenNull();

            // One balance query covers all accounts; each account's entry is picked out by Id
            // below.
            var resultSaldo = consolidado
                ? await _movimentoContaRepositoryRead.ObterSaldoConsolidado(dataInicial.Date,
                    HelperDate.ToFinalDia(dataFinal))
                : await _movimentoContaRepositoryRead.ObterSaldo(dataInicial.Date, HelperDate.ToFinalDia(dataFinal),
                    usuarioIdentity.IdEmpresa);

            var contasMovimentacao = resultSaldo;

            // For each account: SaldoFinal is the day balance at dataFinal and SaldoInicial
            // subtracts the period balance from it. For example, a day balance of 1500 with 400
            // moved in the period gives SaldoInicial 1100 and SaldoFinal 1500.
            return movimentosConta.Select(movimentoConta =>
            {
                var contaMovimentacao =
                    contasMovimentacao.FirstOrDefault(x => x.Id.Equals(movimentoConta.Key.Id));

                // ObterSaldoDia receives dataFinal as given, not passed through ToFinalDia, and is
                // queried once per account.
                var saldoConta = _movimentoContaRepositoryRead.ObterSaldoDia(dataFinal, consolidado,
                    usuarioIdentity.IdEmpresa, movimentoConta.Key.Id.ToString());


                return new LivroCaixaDto
                {
                    SaldoInicial = saldoConta.Valor - contaMovimentacao.SaldoPeriodo,
                    SaldoFinal = saldoConta.Valor,
                    SaldoAtual = contaMovimentacao.Saldo,
                    Conta = movimentoConta.Key.Descricao.ToStringEmptyWhenNull(),
                    MovimentosConta =
                        MovimentoContaProjection.ProjectedAsCollectionLivroCaixaDto(movimentoConta.Value,
                            contasPlanoConta, contasCentroCusto, Enumerable.Empty<Cheque>())
                };
            }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Returns rows labelled "Período total" for the whole range first, then rows for each
        /// month from QuebrarPeriodoEmMeses in chronological order, one row per account in each
        /// group. Each async call is waited on synchronously through Result.
        /// </summary>
        public IEnumerable<LivroCaixaResumoMensalDto> ObterResumoMensalLivroCaixa(DateTime dataInicial,
            DateTime dataFinal, string contaReferencia, string planoContaReferencia, string centroCustoReferencia,
            bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            var saldoAtualList = RetornarLivroCaixaResumoPeriodo("Período total", dataInicial, dataFinal, contaReferencia,
                planoContaReferencia, centroCustoReferencia,
                consolidado, usuarioIdentity);

            var resultList = saldoAtualList.Result.ToListEmptyWhenNull();

            var listPeriodos = QuebrarPeriodoEmMeses(dataInicial, dataFinal);

            foreach (var periodoMes in listPeriodos)
            {
                // The month label is formatted with the current thread culture and is capitalized
                // later in RetornarLivroCaixaResumoPeriodo.
                resultList.AddRange(RetornarLivroCaixaResumoPeriodo(periodoMes.PrimeiroDia.ToString("MMMM yyyy"), periodoMes.PrimeiroDia, periodoMes.UltimoDia, contaReferencia,
                planoContaReferencia, centroCustoReferencia,
                consolidado, usuarioIdentity).Result);
            }

            return resultList.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Computes one summary row per account for a single period, using the same balance
        /// arithmetic as the cash book, and labels each row with mesAno.
        /// </summary>
        private async Task<IEnumerable<LivroCaixaResumoMensalDto>> RetornarLivroCaixaResumoPeriodo(string mesAno, DateTime dataInicial,
            DateTime dataFinal, string contaReferencia, string planoContaReferencia, string centroCustoReferencia,
            bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            

            // A null or empty contaReferencia selects every active account; otherwise only the
            // account with that id.
            var spec = string.IsNullOrEmpty(contaReferencia)
                ? EntitySpecification<Conta>.Ativo()
                : EntitySpecification<Conta>.PorId(contaReferencia);
            

            var contas = _contaRepositoryRead.Find(spec);
            

            var movimentosConta = contas.Select(conta =>
            {
                var listaMovimentoConta = ObterListaMovimentoConta(dataInicial, dataFinal, conta.Id,
                    planoContaReferencia, centroCustoReferencia, consolidado, usuarioIdentity);
                return new KeyValuePair<Conta, IEnumerable<MovimentoConta>>(conta, listaMovimentoConta);
            }).ToListEmptyWhenNull();

            var resultSaldo = consolidado
                ? await _movimentoContaRepositoryRead.ObterSaldoConsolidado(dataInicial.Date,
                    HelperDate.ToFinalDia(dataFinal))
                : await _movimentoContaRepositoryRead.ObterSaldo(dataInicial.Date, HelperDate.ToFinalDia(dataFinal),
                    usuarioIdentity.IdEmpresa);

            var contasMovimentacao = resultSaldo;

            // The Select is returned without being materialized, so the ObterSaldoDia calls run
            // only when the caller enumerates the result, here during ToListEmptyWhenNull or
            // AddRange.
            return movimentosConta.Select(movimentoConta =>
            {
                var contaMovimentacao =
                    contasMovimentacao.FirstOrDefault(x => x.Id.Equals(movimentoConta.Key.Id));

                var saldoConta = _movimentoContaRepositoryRead.ObterSaldoDia(dataFinal, consolidado,
                    usuarioIdentity.IdEmpresa, movimentoConta.Key.Id.ToString());

                return new LivroCaixaResumoMensalDto()
                {
                    MesAno = mesAno.PrimeiraLetraMaiuscula(),
                    PrimeiroDiaMes = dataInicial,
                    UltimoDiaMes = dataFinal,
                    SaldoInicial = saldoConta.Valor - contaMovimentacao.SaldoPeriodo,
                    SaldoFinal = saldoConta.Valor,
                    SaldoAtual = contaMovimentacao.Saldo,
                    Conta = movimentoConta.Key.Descricao.ToStringEmptyWhenNull()
                };
            });
        }

        /// <summary>
        /// Splits a range into calendar months. The first period starts on day 1 of dataInicio's
        /// month even when dataInicio falls mid-month, and only the last period is cut at dataFim.
        /// A range from day 15 of one month to day 10 of the month two later yields three periods:
        /// the whole first month, the whole middle month, and day 1 to day 10 of the last. A
        /// dataFim before the start month gives an empty list.
        /// </summary>
        public List<PeriodoMes> QuebrarPeriodoEmMeses(DateTime dataInicio, DateTime dataFim)
        {
            var listaMeses = new List<PeriodoMes>();

            for (var dataloop = new DateTime(dataInicio.Year, dataInicio.Month, 1);
                dataloop <= dataFim;
                dataloop = dataloop.AddMonths(1))
            {
                var primeiroDiaMes = dataloop;
                // Adding one month and subtracting one day lands on the month's last day whatever
                // its length, for example day 28 or 29 for February.
                var ultimoDiaMes = dataloop.AddMonths(1).AddDays(-1);

                // Only the final month can end after dataFim, and there the period end is clipped
                // to dataFim, keeping whatever time dataFim carries.
                if (ultimoDiaMes > dataFim)
                {
                    ultimoDiaMes = dataFim;
                }


                // MesEAno is formatted in the pt-BR culture regardless of the thread culture,
                // giving Portuguese month names.
                var mesEAno = dataloop.ToString("MMMM yyyy", new CultureInfo("pt-BR"));

                listaMeses.Add(new PeriodoMes
                {
                    MesEAno = mesEAno,
                    PrimeiroDia = primeiroDiaMes,
                    UltimoDia = ultimoDiaMes,
                });
            }

            return listaMeses;
        }

        /// <summary>
        /// Loads the movements of one account in the range and fills in the person on movements
        /// that carry one. dataInicial and dataFinal reach PorData unchanged, while the balance
        /// queries use dataInicial.Date and ToFinalDia(dataFinal).
        /// </summary>
        private IEnumerable<MovimentoConta> ObterListaMovimentoConta(DateTime dataInicial, DateTime dataFinal,
            ObjectId contaReferencia, string planoContaReferencia, string centroCustoReferencia, bool consolidado,
            IUsuarioIdentity usuarioIdentity)
        {
            // Base filter: every active movement when consolidado, otherwise only the user's
            // company.
            var movimentosContaSpecification = consolidado
                ? EntitySpecification<MovimentoConta>.Ativo()
                : EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            movimentosContaSpecification = MovimentoContaSpecificationEx.PorConta(
                MovimentoContaSpecificationEx.PorData(movimentosContaSpecification,
                    dataInicial, dataFinal),
                contaReferencia.ToString());

            var sp = movimentosContaSpecification;

            // A null or empty plan or cost center reference leaves that filter off; when both are
            // given they are stacked, so a movement must match both.
            if (!string.IsNullOrEmpty(planoContaReferencia))
            {
                sp = MovimentoContaSpecificationEx.PorPlanoConta(movimentosContaSpecification,
                    planoContaReferencia);
            }

            if (!string.IsNullOrEmpty(centroCustoReferencia))
            {
                sp = MovimentoContaSpecificationEx.PorCentroCusto(sp,
                    centroCustoReferencia);
            }

            var movimentosConta = _movimentoContaRepositoryRead.Find(sp);
            

            // Only movements implementing IMovimentoContaPessoaEspecie carry a PessoaReferencia;
            // their distinct ids are fetched in one GetIn query instead of one lookup per
            // movement.
            var movimentosContaPessoasEspecieIds = movimentosConta.OfType<IMovimentoContaPessoaEspecie>().Select(x => x.PessoaReferencia).Distinct();

            var pessoasPagamentoRecebimento = _pessoaRepositoryRead.GetIn(x => x.Id,
                movimentosContaPessoasEspecieIds);

            // Each such movement picks its own person out of the loaded collection through
            // PreencherPessoa.
            foreach (var movimentoPagamento in movimentosConta.OfType<IMovimentoContaPessoaEspecie>())
            {
                movimentoPagamento.PreencherPessoa(pessoasPagamentoRecebimento);
            }

            return movimentosConta;
        }

        /// <summary>
        /// Returns the balance data of one account for the range, with SaldoAnterior set to the day
        /// balance at dataFinal minus the period balance. For example, 800 at dataFinal with 300
        /// moved in the period gives SaldoAnterior 500.
        /// </summary>
        public async Task<ContaMovimentacaoDto> ObterContaMovimentacao(DateTime dataInicial, DateTime dataFinal, string contaReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            var resultSaldo = consolidado
                ? await _movimentoContaRepositoryRead.ObterSaldoConsolidado(dataInicial.Date, HelperDate.ToFinalDia(dataFinal))
                : await _movimentoContaRepositoryRead.ObterSaldo(dataInicial.Date, HelperDate.ToFinalDia(dataFinal), usuarioIdentity.IdEmpresa);

            var saldoMovimentacao = resultSaldo.FirstOrDefault(x => x.Id.Equals(ObjectId.Parse(contaReferencia)));

            var result = _movimentoContaRepositoryRead.ObterSaldoDia(dataFinal, consolidado,
                usuarioIdentity.IdEmpresa, contaReferencia);

            var contaMovimentacao = ContaMovimentacaoProjection.ProjectedAsDto(saldoMovimentacao);

            contaMovimentacao.SaldoAnterior = result.Valor - saldoMovimentacao.SaldoPeriodo;

            return contaMovimentacao;
        }

        /// <summary>
        /// Gathers one day's activity for the user's company only: concluded fiscal documents
        /// issued that day, and receivable and payable installments in quitted situation whose
        /// settlement falls between data.Date and ToFinalDia(data). There is no consolidated
        /// variant.
        /// </summary>
        public ResumoDiarioDto ResumoDiario(DateTime data, IUsuarioIdentity usuarioIdentity)
        {
            // The issue-date filter receives data unchanged as both start and end.
            var movimentacaoPorTipoDocumentoFiscalAtivaSpecification = MovimentacaoSpecification.PorSituacaoConcluido(
              MovimentacaoSpecification.PorTipo<DocumentoFiscal>(
                MovimentacaoSpecification.PorDataEmissao(
                  EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                    usuarioIdentity.IdEmpresa), data, data)));

            var movimentacoes = _movimentacaoRepositoryRead.Find(movimentacaoPorTipoDocumentoFiscalAtivaSpecification);

            var specificationRecebimento = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
              ParcelaRecebimentoSpecifications.PorQuitacao(
                ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(
                  usuarioIdentity.IdEmpresa), data.Date, HelperDate.ToFinalDia(data)));

            var recebimentos = _parcelaRecebimentoRepositoryRead.Find(specificationRecebimento);

            var specificationPagamento = ParcelaPagamentoSpecifications.PorSituacaoQuitada(
              ParcelaPagamentoSpecifications.PorQuitacao(
                ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(
                  usuarioIdentity.IdEmpresa), data.Date, HelperDate.ToFinalDia(data)));

            var pagamentos = _parcelaPagamentoRepositoryRead.Find(specificationPagamento);

            var movimentacoesDto = MovimentacaoProjection.ProjectedAsCollectionMovimentacaoRelatorioBaseDto(movimentacoes, 1).ToListEmptyWhenNull().ToList();
            var recebimentoDto = RecebimentoProjection.ProjectedAsRelatorioCollectionDto(recebimentos).ToListEmptyWhenNull().ToList();
            var pagamentoDto = PagamentoProjection.ProjectedAsCollectionDto(pagamentos).ToListEmptyWhenNull().ToList();

            return new ResumoDiarioDto
            {
                Movimentacoes = movimentacoesDto,
                Recebimentos = recebimentoDto,
                Pagamentos = pagamentoDto
            };
        }

        /// <summary>
        /// Produces summary rows in a fixed order: Saida, Entrada, Pagar, Receber and
        /// LancamentoManual, all scoped to the user's company. When quarentaColunas is true each
        /// row gets the shorter description.
        /// </summary>
        public IEnumerable<ResumoFinanceiroDto> ObterResumoFinanceiro(DateTime dataInicial, DateTime dataFinal, bool quarentaColunas, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacaoPorTipoDocumentoFiscalAtivaSpecification = MovimentacaoSpecification.PorSituacaoConcluido(
              MovimentacaoSpecification.PorTipo<DocumentoFiscal>(
                MovimentacaoSpecification.PorDataEmissao(
                  EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                    usuarioIdentity.IdEmpresa), dataInicial, dataFinal)));

            // Movements found with origin 99 feed the Saida row and those with 98 the Entrada row;
            // both are passed through PreencherPagamentosRecebimentos, and only the
            // DocumentoFiscal items among the results are projected.
            var movimentacoesSaida = _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(_movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorOrigem(movimentacaoPorTipoDocumentoFiscalAtivaSpecification, 99)).ToArray());
            var movimentacoesEntrada = _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(_movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorOrigem(movimentacaoPorTipoDocumentoFiscalAtivaSpecification, 98)).ToArray());

            var financeiros = new List<ResumoFinanceiroDto>();

            var resumoFinanceiroMovimentacaoSaida = ResumoFinanceiroProjection.ProjectedMovimentacoesAsResumoFinanceiroDto(movimentacoesSaida.OfType<DocumentoFiscal>().ToListEmptyWhenNull());
            resumoFinanceiroMovimentacaoSaida.Tipo = "Saida";
            resumoFinanceiroMovimentacaoSaida.Descricao = quarentaColunas ? "Total Saídas" : "Valor total das Saídas";
            financeiros.Add(resumoFinanceiroMovimentacaoSaida);

            var resumoFinanceiroMovimentacaoEntrada = ResumoFinanceiroProjection.ProjectedMovimentacoesAsResumoFinanceiroDto(movimentacoesEntrada.OfType<DocumentoFiscal>().ToListEmptyWhenNull());
            resumoFinanceiroMovimentacaoEntrada.Tipo = "Entrada";
            resumoFinanceiroMovimentacaoEntrada.Descricao = quarentaColunas ? "Total Entradas" : "Valor total das Entradas";
            financeiros.Add(resumoFinanceiroMovimentacaoEntrada);

            // Unlike ResumoDiario, payables and receivables here are filtered by settlement date
            // alone, with no quitted-situation filter.
            var specificationPagamento = ParcelaPagamentoSpecifications.PorQuitacao(
             ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(
               usuarioIdentity.IdEmpresa), dataInicial.Date, HelperDate.ToFinalDia(dataFinal));

            var resumoFinanceiroPagamento = ResumoFinanceiroProjection.ProjectedPagamentosRecebimentosAsResumoFinanceiroDto(_parcelaPagamentoRepositoryRead.Find(specificationPagamento).ToListEmptyWhenNull());
            resumoFinanceiroPagamento.Tipo = "Pagar";
            resumoFinanceiroPagamento.Descricao = quarentaColunas ? "Pagamentos" : "Valor total dos Pagamentos";
            financeiros.Add(resumoFinanceiroPagamento);

            var specificationRecebimento = ParcelaRecebimentoSpecifications.PorQuitacao(
             ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(
               usuarioIdentity.IdEmpresa), dataInicial.Date, HelperDate.ToFinalDia(dataFinal));

            var resumoFinanceiroRecebimento = ResumoFinanceiroProjection.ProjectedPagamentosRecebimentosAsResumoFinanceiroDto(_parcelaRecebimentoRepositoryRead.Find(specificationRecebimento).ToListEmptyWhenNull());
            resumoFinanceiroRecebimento.Tipo = "Receber";
            resumoFinanceiroRecebimento.Descricao = quarentaColunas ? "Recebimentos" : "Valor total dos Recebimentos";
            financeiros.Add(resumoFinanceiroRecebimento);

            // Manual entries are account movements flagged by PorLancamentoManual, dated between
            // dataInicial.Date and ToFinalDia(dataFinal) in the user's company.
            var spec = MovimentoContaSpecificationEx.PorLancamentoManual(
              MovimentoContaSpecificationEx.PorData(
                EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(
                    usuarioIdentity.IdEmpresa), dataInicial.Date, HelperDate.ToFinalDia(dataFinal)));

            var movimentosConta = _movimentoContaRepositoryRead.Find(spec);

            // Accounts, chart entries and cost centers referenced by those entries are fetched by
            // id or code lists so the projection can describe each entry without separate lookups.
            var contaReferenciaList = _contaRepositoryRead.GetIn(x => x.Id, movimentosConta.Select(m => m.ContaReferencia)).ToListEmptyWhenNull().ToList();

            var planoContaCodigos = movimentosConta.Select(m => m.PlanoContaCodigo).ToListEmptyWhenNull().ToList();
            var centroCustoCodigos = movimentosConta.Select(m => m.CentroCustoCodigo).ToListEmptyWhenNull().ToList();


            var planoContaReferenciaList =
                _planoContaRepositoryRead.GetByListCodigoUnico(planoContaCodigos).ToListEmptyWhenNull().ToList();
            var centroCustoReferenciaList =
                _centroCustoRepositoryRead.GetByListCodigoUnico(centroCustoCodigos).ToListEmptyWhenNull().ToList();

            var resumoFinanceiroLancamentoManual = ResumoFinanceiroProjection.ProjectedLancamentosManuaisAsResumoFinanceiroDto(movimentosConta,
                contaReferenciaList, planoContaReferenciaList, centroCustoReferenciaList);

            resumoFinanceiroLancamentoManual.Tipo = "LancamentoManual";
            resumoFinanceiroLancamentoManual.Descricao = quarentaColunas ? "Lanç. Manuais" : "Valor total dos Lançamentos Manuais nas Contas";
            financeiros.Add(resumoFinanceiroLancamentoManual);

            return financeiros;

        }



        /// <summary>
        /// Same cash book as ObterLivroCaixa but without plan or cost center filters, and each
        /// movement's projection also receives the cheques tied to the installments the movements
        /// reference.
        /// </summary>
        public async Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixaComDadosEspeciePagamento(DateTime dataInicial,
            DateTime dataFinal,
            IEnumerable<string> contasReferencia, bool consolidado,
            IUsuarioIdentity usuarioIdentity)
        {
            var spec = !contasReferencia.Any()
                ? EntitySpecification<Conta>.Ativo()
                : ContaSpecification.PorIds(contasReferencia);

            var contas = _contaRepositoryRead.Find(spec);
            var contasCentroCusto = _centroCustoRepositoryRead.GetAll();
            var contasPlanoConta = _planoContaRepositoryRead.GetAll();

            var movimentosConta = contas.Select(conta =>
            {
                // Passing null for both references makes ObterListaMovimentoConta skip the plan
                // and cost center filters.
                var listaMovimentoConta = ObterListaMovimentoConta(dataInicial, dataFinal, conta.Id, null,
                    null, consolidado, usuarioIdentity);

                return new KeyValuePair<Conta, IEnumerable<MovimentoConta>>(conta, listaMovimentoConta);
            }).ToListEmptyWhenNull();

            var resultSaldo = consolidado
                ? await _movimentoContaRepositoryRead.ObterSaldoConsolidado(dataInicial.Date,
                    HelperDate.ToFinalDia(dataFinal))
                : await _movimentoContaRepositoryRead.ObterSaldo(dataInicial.Date, HelperDate.ToFinalDia(dataFinal),
                    usuarioIdentity.IdEmpresa);

            var contasMovimentacao = resultSaldo;

            // Collects ParcelaReferencia across all selected accounts, only from movements
            // implementing IMovimentoContaParcelaReferencia.
            var parcelasReferenciaId =
                movimentosConta.SelectMany(x => x.Value).OfType<IMovimentoContaParcelaReferencia>()
                    .Select(x => x.ParcelaReferencia).ToListEmptyWhenNull();

            // Cheques for every collected installment are loaded in one query, and the same
            // collection is handed to each account's projection.
            var cheques = _chequeRepositoryRead.Find(ChequeSpecification.PorParcelasReferencia<Cheque>(parcelasReferenciaId));

            return movimentosConta.Select(movimentoConta =>
            {
                var contaMovimentacao =
                    contasMovimentacao.FirstOrDefault(x => x.Id.Equals(movimentoConta.Key.Id));

                // Balance arithmetic matches ObterLivroCaixa: SaldoInicial is the day balance at
                // dataFinal minus the account's period balance.
                var saldoConta = _movimentoContaRepositoryRead.ObterSaldoDia(dataFinal, consolidado,
                    usuarioIdentity.IdEmpresa, movimentoConta.Key.Id.ToString());


                return new LivroCaixaDto
                {
                    SaldoInicial = saldoConta.Valor - contaMovimentacao.SaldoPeriodo,
                    SaldoFinal = saldoConta.Valor,
                    SaldoAtual = contaMovimentacao.Saldo,
                    Conta = movimentoConta.Key.Descricao.ToStringEmptyWhenNull(),
                    MovimentosConta =
                        MovimentoContaProjection.ProjectedAsCollectionLivroCaixaDto(movimentoConta.Value,
                            contasPlanoConta, contasCentroCusto, cheques)
                };
            }).ToListEmptyWhenNull();
        }
    }
}
