/*
 * Builds annual, month-by-month financial reports for the caller's company: trial balances by
 * chart of accounts and by cost center, month-end account balances with projections, receivables
 * and payables, inventory, and merchandise cost and profit. Each public method stamps the company
 * from the user identity where it uses one, then runs the synchronous build on a thread-pool task
 * and returns that task. Trial balances are set up through a fluent builder, filled with twelve
 * monthly movement queries (month 1 at list index 0), and then built and projected into a DTO. The
 * other reports are assembled from the cash-flow, account, inventory and sales-report services
 * held in the readonly fields.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.DemonstrativoResultado;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Application service with no mutable state of its own. Every dependency is injected once and
    /// only read afterwards, so one instance can serve overlapping calls as long as the injected
    /// services allow that.
    /// </summary>
    public class DemonstrativoResultadoAppService : IDemonstrativoResultadoAppService
    {
        /// <summary>
        /// Tree repositories for plans of accounts and cost centers. Both are queried only for
        /// records whose Ativo flag is set.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planosContaRepositoryTreeRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centrosCustoRepositoryTreeRead;
        /// <summary>
        /// Source of the monthly trial-balance values and the month-end balances per account. Each
        /// trial-balance report sends twelve queries to it, one per month.
        /// </summary>
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        /// <summary>
        /// Cash-flow service used for pending (projected) flows per account and for the monthly
        /// full flows behind the receivables and payables report.
        /// </summary>
        private readonly IFluxoCaixaAppService _fluxoCaixaAppService;
        private readonly IContaAppService _contaAppService;
        /// <summary>
        /// Generates one inventory per requested date. CriarInventarioAnual relies on getting them
        /// back in the same order as the twelve month-end dates it passes in.
        /// </summary>
        private readonly IInventarioService _inventarioService;
        /// <summary>
        /// The merchandise cost and profit report is handed straight to this service.
        /// </summary>
        private readonly IMovimentacaoSaidaRelatorioAppService _movimentacaoSaidaRelatorioAppService;

        public DemonstrativoResultadoAppService(IRepositoryTreeRead<PlanoConta> planosContaRepositoryTreeRead, 
                                                IRepositoryTreeRead<CentroCusto> centrosCustoRepositoryTreeRead,
                                                IMovimentoContaRepositoryRead movimentoContaRepositoryRead, 
                                                IFluxoCaixaAppService fluxoCaixaAppService, 
                                                IContaAppService contaAppService, 
                                                IInventarioService inventarioService, 
                                                IMovimentacaoSaidaRelatorioAppService movimentacaoSaidaRelatorioAppService)
        {
            _planosContaRepositoryTreeRead = planosContaRepositoryTreeRead;
            _centrosCustoRepositoryTreeRead = centrosCustoRepositoryTreeRead;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _fluxoCaixaAppService = fluxoCaixaAppService;
            _contaAppService = contaAppService;
            _inventarioService = inventarioService;
            _movimentacaoSaidaRelatorioAppService = movimentacaoSaidaRelatorioAppService;
        }

        #region [ Plano Contas ]

        /// <summary>
        /// Plano de Contas - Balancete Anual
        /// </summary>    
        /// <param name="parametroPesquisaBalanceteDto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<BalanceteAnualDto> ObterBalanceteAnualPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto, IUsuarioIdentity usuarioIdentity)
        {
            // Overwrites the company on the caller's DTO with the identity's company, so the
            // report cannot be scoped to another company through the request. The caller's object
            // is changed as a result.
            parametroPesquisaBalanceteDto.IdEmpresa = usuarioIdentity.IdEmpresa;
            // Runs the synchronous repository work on a thread-pool task. Exceptions from the
            // build surface when the returned task is awaited.
            return Task.Factory.StartNew(() =>
            {
                // The DRE visibility flag comes from the request here.
                // ObterBalancetesAnuaisPlanoContas instead builds both variants.
                var balanceteAnualPlanoConta = CriarBalanceteAnualPlanoContas(parametroPesquisaBalanceteDto, parametroPesquisaBalanceteDto.ValorVisivelDre, ObterPlanosConta());
                // The balancete is configured first and then handed to ObterMovimentosMensais, so
                // the monthly queries receive the configured dates, account and company. The
                // movements are loaded before Build and projection.
                return DemonstrativoResultadoProjection.ProjectedAsDto(ComMovimentosPlanosConta(balanceteAnualPlanoConta, ObterMovimentosMensais(balanceteAnualPlanoConta, x => x.PlanoContaCodigo)).Build());
            });
        }

        /// <summary>
        /// Balancetes Anuais de um Plano de Contas
        /// </summary>
        /// <param name="parametroPesquisaBalanceteDto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<BalancetesAnuaisPlanoContasDto> ObterBalancetesAnuaisPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto, IUsuarioIdentity usuarioIdentity)
        {
            parametroPesquisaBalanceteDto.IdEmpresa = usuarioIdentity.IdEmpresa;
            return Task.Factory.StartNew(() =>
            {
                // Active plans are loaded once and shared by both balancetes, which avoids a
                // second repository read.
                var planosConta = ObterPlanosConta();
                var balanceteAnualPlanoContas = CriarBalanceteAnualPlanoContas(parametroPesquisaBalanceteDto, false, planosConta);
                // Same dates, reference account, consolidation and company as the first balancete.
                // Only the visibility flag differs (true here, false above).
                var balanceteVisivelDre = CriarBalanceteAnualPlanoContas(parametroPesquisaBalanceteDto, true, planosConta);
                // The twelve monthly queries run once, using the unfiltered balancete, and the
                // same lists populate both results. That makes 12 queries instead of 24.
                var movimentosMensais = ObterMovimentosMensais(balanceteAnualPlanoContas, x => x.PlanoContaCodigo);

                return new BalancetesAnuaisPlanoContasDto
                {
                    Todos = DemonstrativoResultadoProjection.ProjectedAsDto(ComMovimentosPlanosConta(balanceteAnualPlanoContas, movimentosMensais).Build()),
                    VisivelDre = DemonstrativoResultadoProjection.ProjectedAsDto(ComMovimentosPlanosConta(balanceteVisivelDre, movimentosMensais).Build()),
                };
            });
        }

        /// <summary>
        /// Obtém Planos de Contas Ativos
        /// </summary>
        /// <returns></returns>
        private List<PlanoConta> ObterPlanosConta()
        {
            // Only active plans take part. Materialised so the list can be passed to more than one
            // balancete without re-querying.
            return _planosContaRepositoryTreeRead.GetByFields(x => x.Ativo).ToList();
        }

        /// <summary>
        /// Cria Balancete Anual Plano de Contas
        /// </summary>
        /// <param name="balanceteBaseDto"></param>
        /// <param name="valorVisivelDre"></param>
        /// <param name="planosConta"></param>
        /// <returns></returns>
        protected BalanceteAnualPlanoContas<PlanoConta> CriarBalanceteAnualPlanoContas(BalanceteBaseDto balanceteBaseDto,
                                                                                       bool valorVisivelDre,
                                                                                       IEnumerable<PlanoConta> planosConta)
        {
            // Fluent builder configuration. Nothing is computed until movements are added and
            // Build is called by the callers.
            return BalanceteAnualPlanoContas<PlanoConta>.Criar()
                .ComDataInicial(balanceteBaseDto.DataInicial)
                .ComDataFinal(balanceteBaseDto.DataFinal)
                .ComContaReferencia(balanceteBaseDto.ContaReferencia)
                .ComInformacaoConsolidado(balanceteBaseDto.Consolidado)
                .ComEmpresa(balanceteBaseDto.IdEmpresa)
                .ComValorVisivelDre(valorVisivelDre)
                .ComRegistros(planosConta);
        }

        /// <summary>
        /// Popula os Movimentos por Mês no Balancete Anual.
        /// </summary>
        /// <param name="balancete"></param>
        /// <param name="movimentosMensais"></param>
        /// <returns></returns>
        private static BalanceteAnualPlanoContas<PlanoConta> ComMovimentosPlanosConta(BalanceteAnualPlanoContas<PlanoConta> balancete, IList<IEnumerable<BalanceteItemBase>> movimentosMensais)
        {
            // Months are 1-based while the list is 0-based. With the usual 12 entries, month i
            // gets movimentosMensais[i - 1], so month 1 is index 0 and month 12 is index 11.
            for (var i = 1; i <= movimentosMensais.Count; i++)
            {
                balancete.ComMovimentos(i, movimentosMensais[i - 1]);
            }
            // Returns the same instance it received, unbuilt, so callers can chain Build().
            return balancete;
        }

        /// <summary>
        /// Obtém os Movimentos Mensais.
        /// </summary>
        /// <param name="balancete"></param>
        /// <param name="fieldCodigoUnico"></param>
        /// <returns></returns>
        private IList<IEnumerable<BalanceteItemBase>> ObterMovimentosMensais(IBalanceteAnual balancete, System.Linq.Expressions.Expression<Func<MovimentoConta, string>> fieldCodigoUnico)
        {
            // One repository query per month 1..12, each with a specification made from the
            // balancete and the month number. fieldCodigoUnico picks the column that groups the
            // values (plan code or cost-center code). ToList runs all twelve queries right away,
            // in month order.
            return Enumerable.Range(1, 12).Select(mes => _movimentoContaRepositoryRead.ObterValoresBalancete(MovimentoContaSpecification.PorBalanceteMensal(balancete, mes), fieldCodigoUnico)).ToList();
        }

        #endregion

        #region [ Centros de Custo ]

        /// <summary>
        /// Centro de Custos - Balancete Anual.
        /// </summary>
        /// <param name="parametroPesquisaBalanceteDto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<BalanceteAnualDto> ObterBalanceteAnualCentroCustos(BalanceteBaseDto parametroPesquisaBalanceteDto, IUsuarioIdentity usuarioIdentity)
        {
            // Same company stamping as the plan-of-accounts reports. The caller's DTO is mutated.
            parametroPesquisaBalanceteDto.IdEmpresa = usuarioIdentity.IdEmpresa;
            return Task.Factory.StartNew(() =>
            {
                // Unlike the plan-of-accounts path, CriarBalanceteAnualCentroCustos already calls
                // Build, so the projection receives a finished balancete.
                return DemonstrativoResultadoProjection.ProjectedAsDto(CriarBalanceteAnualCentroCustos(parametroPesquisaBalanceteDto));
            });
        }

        /// <summary>
        /// Cria Balancete Anual Centro de Custos
        /// </summary>
        /// <param name="balanceteBaseDto"></param>
        /// <returns></returns>
        protected BalanceteAnualCentroCustos<CentroCusto> CriarBalanceteAnualCentroCustos(BalanceteBaseDto balanceteBaseDto)
        {
            // Cost-center variant of the builder chain. It has no DRE visibility step, and the
            // active cost centers are read here rather than passed in.
            var balancete = BalanceteAnualCentroCustos<CentroCusto>.Criar()
                            .ComDataInicial(balanceteBaseDto.DataInicial)
                            .ComDataFinal(balanceteBaseDto.DataFinal)
                            .ComContaReferencia(balanceteBaseDto.ContaReferencia)
                            .ComInformacaoConsolidado(balanceteBaseDto.Consolidado)
                            .ComEmpresa(balanceteBaseDto.IdEmpresa)
                            .ComRegistros(_centrosCustoRepositoryTreeRead.GetByFields(x => x.Ativo).ToList());

            // Groups the monthly values by cost-center code instead of plan code. It must run
            // after the builder is configured, because the balancete is passed to the monthly
            // specification.
            var movimentosMensais = ObterMovimentosMensais(balancete, x => x.CentroCustoCodigo);

            // Same 1-based month to 0-based index mapping as ComMovimentosPlanosConta.
            for (var i = 1; i <= movimentosMensais.Count; i++)
            {
                balancete.ComMovimentos(i, movimentosMensais[i - 1]);
            }

            return balancete.Build();
        }

        #endregion

        #region [ Saldos Contas ]

        /// <summary>
        /// Saldos das Contas - Anual.
        /// </summary>
        /// <param name="parametroPesquisaSaldoContaDto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<SaldoContaAnualDto> ObterSaldosContasAnual(FluxoCaixaBaseDto parametroPesquisaSaldoContaDto, IUsuarioIdentity usuarioIdentity)
        {
            // Company stamped from the identity before the background task starts, so
            // CriarSaldoContaAnual sees it.
            parametroPesquisaSaldoContaDto.IdEmpresa = usuarioIdentity.IdEmpresa;
            return Task.Factory.StartNew(() =>
            {
                return CriarSaldoContaAnual(parametroPesquisaSaldoContaDto);
            });
        }

        /// <summary>
        /// Cria Saldo da Conta, Anual.
        /// </summary>
        /// <param name="fluxoCaixaBaseDto"></param>
        /// <returns></returns>
        protected SaldoContaAnualDto CriarSaldoContaAnual(FluxoCaixaBaseDto fluxoCaixaBaseDto)
        {
            // All accounts are loaded even when one ContaId is requested, because the requested
            // id's description is looked up in this list.
            var contasDto = _contaAppService.ObterContas().ToList();
            // With no ContaId, every account becomes an (Id, Descricao) pair. With a ContaId, the
            // single pair uses that id, and its description falls back to an empty string when the
            // id is not among the loaded accounts.
            var contasDictionary = string.IsNullOrEmpty(fluxoCaixaBaseDto.ContaId)
                ? contasDto.Select(conta => new KeyValuePair<string, string>(conta.Id, conta.Descricao)).ToList()
                : new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(fluxoCaixaBaseDto.ContaId, contasDto.FirstOrDefault(x => x.Id.Equals(fluxoCaixaBaseDto.ContaId))?.Descricao ?? string.Empty) };

            // Only the year of DataInicial selects the month-end balances. The rest of DataInicial
            // and DataFinal do not affect this query. Each returned account row is turned into an
            // item with real and projected values.
            var saldosContasAnual = _movimentoContaRepositoryRead.ObterSaldosUltimoDiaDeCadaMes(fluxoCaixaBaseDto.DataInicial.Year, fluxoCaixaBaseDto.Consolidado, fluxoCaixaBaseDto.IdEmpresa, contasDictionary).Select(saldoUltimoDiaDeCadaMes => CriarSaldoContaAnualItem(fluxoCaixaBaseDto, saldoUltimoDiaDeCadaMes)).ToList();

            // When ContaId is empty or not a valid ObjectId, TryParse returns false and contaId
            // stays the default ObjectId. That default is what ToStringEmptyWhenDefault receives.
            ObjectId.TryParse(fluxoCaixaBaseDto.ContaId, out var contaId);

            // DataInicial is truncated to midnight, and DataFinal is passed through
            // HelperDate.ToFinalDia before being echoed back.
            return new SaldoContaAnualDto
            {
                DataInicial = fluxoCaixaBaseDto.DataInicial.Date,
                DataFinal = HelperDate.ToFinalDia(fluxoCaixaBaseDto.DataFinal),
                Consolidado = fluxoCaixaBaseDto.Consolidado,
                ContaId = contaId.ToStringEmptyWhenDefault(),
                SaldosContas = saldosContasAnual,
                Totais = ProcessarTotais(saldosContasAnual)
            };
        }

        /// <summary>
        /// Cria Saldo da Conta Anual para um Item.
        /// </summary>
        /// <param name="fluxoCaixaBaseDto"></param>
        /// <param name="saldoUltimoDiaDeCadaMes"></param>
        /// <returns></returns>
        private SaldoContaAnualItemDto CriarSaldoContaAnualItem(FluxoCaixaBaseDto fluxoCaixaBaseDto, SaldoContaFluxoCaixaAnual saldoUltimoDiaDeCadaMes)
        {
            // Two parameter sets for the same account. One starts at the requested DataInicial and
            // the other at the current moment. Both end at the requested DataFinal.
            var paramaetroCalculo = CriarParametroFluxoCaixaConta(fluxoCaixaBaseDto, fluxoCaixaBaseDto.DataInicial, saldoUltimoDiaDeCadaMes.ContaReferencia);
            var paramaetroCalculoAPartirDataAtual = CriarParametroFluxoCaixaConta(fluxoCaixaBaseDto, DateTime.Now, saldoUltimoDiaDeCadaMes.ContaReferencia);

            // Two pending cash-flow calculations per account, so an N-account report makes 2N
            // calls to the cash-flow service.
            var resultadoDaConta = _fluxoCaixaAppService.ObterFluxoCaixaPendente(paramaetroCalculo);
            var resultadoDaContaAPartirDaDataAtual = _fluxoCaixaAppService.ObterFluxoCaixaPendente(paramaetroCalculoAPartirDataAtual);

            // Each month pairs the stored month-end real balance with the two projections for that
            // month number.
            var contaAnualItem = new SaldoContaAnualItemDto
            {
                ContaReferencia = saldoUltimoDiaDeCadaMes.ContaReferencia,
                Descricao = saldoUltimoDiaDeCadaMes.ContaDescricao,
                ValorJaneiro = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorJaneiro, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 1),
                ValorFevereiro = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorFevereiro, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 2),
                ValorMarco = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorMarco, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 3),
                ValorAbril = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorAbril, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 4),
                ValorMaio = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorMaio, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 5),
                ValorJunho = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorJunho, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 6),
                ValorJulho = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorJulho, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 7),
                ValorAgosto = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorAgosto, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 8),
                ValorSetembro = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorSetembro, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 9),
                ValorOutubro = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorOutubro, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 10),
                ValorNovembro = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorNovembro, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 11),
                ValorDezembro = CriarSaldoContaAnualMes(saldoUltimoDiaDeCadaMes.ValorDezembro, resultadoDaConta, resultadoDaContaAPartirDaDataAtual, 12)
            };

            return contaAnualItem;
        }

        /// <summary>
        /// Cria o Parametros FluxoCaixa Conta
        /// </summary>
        /// <param name="fluxoCaixaBaseDto"></param>
        /// <param name="dataInicial"></param>
        /// <param name="contaId"></param>
        /// <returns></returns>
        private static FluxoCaixaBaseDto CriarParametroFluxoCaixaConta(FluxoCaixaBaseDto fluxoCaixaBaseDto, DateTime dataInicial, string contaId)
        {
            // A new DTO is built so that changing DataInicial and ContaId for one account does not
            // alter the request shared across all accounts.
            return new FluxoCaixaBaseDto
            {
                DataInicial = dataInicial,
                DataFinal = fluxoCaixaBaseDto.DataFinal,
                Consolidado = fluxoCaixaBaseDto.Consolidado,
                IdEmpresa = fluxoCaixaBaseDto.IdEmpresa,
                ContaId = contaId
            };
        }

        /// <summary>
        /// Cria Saldo da Conta Anual para um Mês.
        /// </summary>
        /// <param name="valorReal"></param>
        /// <param name="resultadoDaConta"></param>
        /// <param name="resultadoDaContaAPartirDaDataAtual"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        private static SaldoContaAnualMesDto CriarSaldoContaAnualMes(decimal valorReal, FluxoCaixa resultadoDaConta, FluxoCaixa resultadoDaContaAPartirDaDataAtual, int mes)
        {
            // The projection is the SaldoFinal of the last pending item whose date falls in the
            // given month number, or zero if there is none. For example, March items with
            // SaldoFinal 100 and then 80 give 80. With no March item the projection is 0.
            return new SaldoContaAnualMesDto
            {
                ValorReal = valorReal,
                ValorProjetado = resultadoDaConta.ItensPendentes.LastOrDefault(x => x.Data.Month.Equals(mes))?.SaldoFinal ?? decimal.Zero,
                ValorProjetadoAPartirDaDataAtual = resultadoDaContaAPartirDaDataAtual.ItensPendentes.LastOrDefault(x => x.Data.Month.Equals(mes))?.SaldoFinal ?? decimal.Zero
            };
        }

        /// <summary>
        /// Processa Totais
        /// </summary>
        /// <param name="listaSaldosContas"></param>
        /// <returns></returns>
        private IEnumerable<TotalizacaoItemAnualDto> ProcessarTotais(List<SaldoContaAnualItemDto> listaSaldosContas)
        {
            // Totals are 36 entries: Real, Projetado and ProjetadoAPartirDaDataAtual for each
            // month, each summed over all accounts. An empty account list gives 36 zero totals.
            return new List<TotalizacaoItemAnualDto>
            {
                new TotalizacaoItemAnualDto{Mes="Janeiro", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorJaneiro.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Janeiro", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorJaneiro.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Janeiro", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorJaneiro.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Fevereiro", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorFevereiro.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Fevereiro", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorFevereiro.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Fevereiro", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorFevereiro.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Março", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorMarco.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Março", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorMarco.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Março", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorMarco.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Abril", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorAbril.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Abril", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorAbril.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Abril", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorAbril.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Maio", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorMaio.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Maio", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorMaio.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Maio", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorMaio.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Junho", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorJunho.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Junho", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorJunho.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Junho", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorJunho.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Julho", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorJulho.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Julho", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorJulho.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Julho", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorJulho.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Agosto", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorAgosto.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Agosto", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorAgosto.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Agosto", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorAgosto.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Setembro", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorSetembro.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Setembro", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorSetembro.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Setembro", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorSetembro.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Outubro", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorOutubro.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Outubro", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorOutubro.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Outubro", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorOutubro.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Novembro", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorNovembro.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Novembro", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorNovembro.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Novembro", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorNovembro.ValorProjetadoAPartirDaDataAtual)},

                new TotalizacaoItemAnualDto{Mes="Dezembro", Tipo="Real", Valor=listaSaldosContas.Sum(x => x.ValorDezembro.ValorReal)},
                new TotalizacaoItemAnualDto{Mes="Dezembro", Tipo="Projetado", Valor=listaSaldosContas.Sum(x => x.ValorDezembro.ValorProjetado)},
                new TotalizacaoItemAnualDto{Mes="Dezembro", Tipo="ProjetadoAPartirDaDataAtual", Valor=listaSaldosContas.Sum(x => x.ValorDezembro.ValorProjetadoAPartirDaDataAtual)}
            };
        }
        #endregion

        #region [ Recebimentos e Pagamentos ]

        /// <summary>
        /// Calcula Recebimentos e Pagamentos - Anual.
        /// </summary>
        /// <param name="parametroPesquisaRecebimentosPagamentosDto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<RecebimentosPagamentosAnualDto> ObterRecebimentosPagamentosAnual(FluxoCaixaBaseDto parametroPesquisaRecebimentosPagamentosDto, IUsuarioIdentity usuarioIdentity)
        {
            // Company stamped from the identity. The caller's DTO is mutated before the task
            // starts.
            parametroPesquisaRecebimentosPagamentosDto.IdEmpresa = usuarioIdentity.IdEmpresa;
            // Synchronous build moved onto a thread-pool task, like the other report entry points.
            return Task.Factory.StartNew(() =>
            {
                return CriarRecebimentosPagamentosAnual(parametroPesquisaRecebimentosPagamentosDto);
            });
        }

        /// <summary>
        /// Cria Recebimentos e Pagamentos - Anual.
        /// </summary>
        /// <param name="fluxoCaixaBaseDto"></param>
        /// <returns></returns>
        protected RecebimentosPagamentosAnualDto CriarRecebimentosPagamentosAnual(FluxoCaixaBaseDto fluxoCaixaBaseDto)
        {
            // ValoresMensais is added to directly, so the DTO is assumed to create that collection
            // itself.
            var recebimentosPagamentosAnual = new RecebimentosPagamentosAnualDto();
            // One full cash flow per month. Its position in the list decides which month number it
            // is labelled and filtered with.
            var fluxosCaixaMensais = _fluxoCaixaAppService.ObterFluxosCaixaCompletosMensais(fluxoCaixaBaseDto);

            // The 1-based counter becomes both the month label and the month filter for the flow
            // at index i - 1. For example, i = 3 uses fluxosCaixaMensais[2] and keeps only items
            // dated in March.
            for (var i = 1; i <= fluxosCaixaMensais.Count; i++)
            {
                // Months are appended in list order, so the output order follows the service's
                // list.
                recebimentosPagamentosAnual.ValoresMensais.Add(PreencherMensal(fluxosCaixaMensais[i - 1], i));
            }
            return recebimentosPagamentosAnual;
        }

        /// <summary>
        /// Preenche um DTO de dados do fluxo de caixa padrão
        /// </summary>
        /// <param name="fluxoMes"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        private static RecebimentosPagamentosAnualMesDto PreencherMensal(FluxoCaixa fluxoMes, int i)
        {
            // The month description comes from the 1-based month number, not from the flow's own
            // dates.
            var descricaoMes = HelperDateTime.ObterDescricaoMes(i);

            // The accumulated open amounts are copied as the flow holds them. The totals sum the
            // corrected payable and receivable values of all items, or of the pending items only,
            // whose date's month equals i.
            return new RecebimentosPagamentosAnualMesDto
            {
                Mes = descricaoMes,
                ValorEmAbertoAcumuladoPagar = fluxoMes.ValorAtrasoPagar,
                ValorEmAbertoAcumuladoPagarCorrigido = fluxoMes.ValorAtrasoPagarCorrigido,
                ValorEmAbertoAcumuladoReceber = fluxoMes.ValorAtrasoReceber,
                ValorEmAbertoAcumuladoReceberCorrigido = fluxoMes.ValorAtrasoReceberCorrigido,
                ValorTotalPagar = fluxoMes.Itens.Where(x => x.Data.Month.Equals(i)).Sum(a => a.PagarCorrigido),
                ValorTotalPagarPendentes = fluxoMes.ItensPendentes.Where(x => x.Data.Month.Equals(i)).Sum(a => a.PagarCorrigido),
                ValorTotalReceber = fluxoMes.Itens.Where(x => x.Data.Month.Equals(i)).Sum(a => a.ReceberCorrigido),
                ValorTotalReceberPendentes = fluxoMes.ItensPendentes.Where(x => x.Data.Month.Equals(i)).Sum(a => a.ReceberCorrigido)
            };
        }

        #endregion

        #region [ Inventário ]

        /// <summary>
        /// Obtém Inventário Anual, por Mês.
        /// </summary>
        /// <param name="geradorArquivoInventarioDto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<InventarioAnualDto> ObterInventarioMensal(GeradorArquivoInventarioDto geradorArquivoInventarioDto, IUsuarioIdentity usuarioIdentity)
        {
            // Unlike the other reports, the request DTO is not stamped. The identity's company id
            // is passed in separately.
            return Task.Factory.StartNew(() =>
            {
                return DemonstrativoResultadoProjection.ProjectedAsDto(CriarInventarioAnual(geradorArquivoInventarioDto, usuarioIdentity.IdEmpresa));
            });
        }

        /// <summary>
        /// Cria Inventário Anual
        /// </summary>
        /// <param name="geradorArquivoInventarioDto"></param>
        /// <param name="idEmpresa"></param>
        /// <returns></returns>
        protected InventarioAnual CriarInventarioAnual(GeradorArquivoInventarioDto geradorArquivoInventarioDto, string idEmpresa)
        {
            // Only the year of the requested date is used. Its day and month are ignored.
            var ano = geradorArquivoInventarioDto.Data.Year;

            // The last day of each month of that year, taken from DaysInMonth. For 2024 this gives
            // 31 Jan, 29 Feb, 31 Mar and so on up to 31 Dec, twelve dates in order.
            var listaDatas = Enumerable.Range(1, 12).Select(mes => new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes))).ToList();

            // The parameter date is the last entry, 31 December. The twelve month-end dates are
            // passed to the generator separately.
            var parametroArquivoInventario = ParametrosArquivoInventario.Criar()
                                                          .ComData(listaDatas.Last())
                                                          .ComGerarEstoqueZeradoOuNegativo(geradorArquivoInventarioDto.GerarEstoqueZeradoOuNegativo)
                                                          .ComValorEscriturar(geradorArquivoInventarioDto.ValorEscriturar)
                                                          .ComMostrarSomenteProdutosAtivos(geradorArquivoInventarioDto.MostrarSomenteProdutosAtivos);

            // The company id string is converted with TryParseReferencia before it reaches the
            // inventory service.
            var inventarios = _inventarioService.GerarArquivosInventario(parametroArquivoInventario, idEmpresa.TryParseReferencia(), listaDatas);

            // Indexes 0 to 11 map to January through December. This relies on the service
            // returning exactly twelve inventories in the order of listaDatas.
            return InventarioAnual.Criar()
                .ComItensInventarioJaneiro(inventarios[0].Itens)
                .ComItensInventarioFevereiro(inventarios[1].Itens)
                .ComItensInventarioMarco(inventarios[2].Itens)
                .ComItensInventarioAbril(inventarios[3].Itens)
                .ComItensInventarioMaio(inventarios[4].Itens)
                .ComItensInventarioJunho(inventarios[5].Itens)
                .ComItensInventarioJulho(inventarios[6].Itens)
                .ComItensInventarioAgosto(inventarios[7].Itens)
                .ComItensInventarioSetembro(inventarios[8].Itens)
                .ComItensInventarioOutubro(inventarios[9].Itens)
                .ComItensInventarioNovembro(inventarios[10].Itens)
                .ComItensInventarioDezembro(inventarios[11].Itens)
                .Build();
        }
        #endregion

        #region [ Custo Lucro Mercadoria ]

        /// <summary>
        /// Custo Lucro da Mercadoria - Anual.
        /// </summary>
        /// <param name="custoLucroMercadoriaDto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto>> ObterCustoLucroMercadoriaAnual(CustoLucroMercadoriaDto custoLucroMercadoriaDto, IUsuarioIdentity usuarioIdentity)
        {
            // Delegates directly and returns the sales-report service's task, with no extra
            // thread-pool task. Only the dates and ValorEscriturar are taken from the DTO, and the
            // identity is passed through unchanged.
            return _movimentacaoSaidaRelatorioAppService.ObterCustoLucroMercadoriaAnual(custoLucroMercadoriaDto.DataInicial, custoLucroMercadoriaDto.DataFinal, custoLucroMercadoriaDto.ValorEscriturar, usuarioIdentity);
        }

        #endregion
    }
}
