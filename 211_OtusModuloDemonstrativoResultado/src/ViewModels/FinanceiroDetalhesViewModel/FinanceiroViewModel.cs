/*
 * Drives the annual financial detail screen: it builds a FinanceiroFormulario and gives it four
 * query methods plus a lazily cached account loader. Each query queues a background call through
 * IExecutarProcessoService that stores the service result in a private field. A matching callback
 * then either rethrows a reported exception into a message dialog or pushes the stored result into
 * every tab of the form whose view model matches the expected detail type. The Retornou flags are
 * set to true inside those per-tab callbacks, so they become true only after some tab actually
 * received the data.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroViewModel : ViewModelValidationBase, IViewModelDemonstrativoResultado
    {
        #region Propriedade
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;

        /// <summary>
        /// Each result field is written by the background call and read by its callback, so a newer
        /// query of the same kind overwrites the value the callback will use.
        /// </summary>
        private RecebimentosPagamentosAnualDto _resultadoObterRecebimentosPagamentos;
        private SaldoContaAnualDto _resultadoObterSaldosContas;
        private BalancetesAnuaisPlanoContasDto _resultadoObterBalancetesAnuaisPlanosConta;
        private BalanceteAnualDto _resultadoObterBalanceteAnualCentrosCusto;

        /// <summary>
        /// Public flags that turn true once data reached a matching tab; nothing in this class
        /// resets them to false after construction.
        /// </summary>
        public bool RetornouBalanceteAnualPlanosConta;
        public bool RetornouBalanceteAnualCentrosCusto;
        public bool RetornouSaldosContas;
        public bool RetornouRecebimentosPagamentos;
        #endregion

        #region Construtor
        public FinanceiroViewModel(IWService service, 
            IImpressaoRelatorioService impressaoRelatorioService,
            IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
            RetornouBalanceteAnualPlanosConta = false;
            RetornouBalanceteAnualCentrosCusto = false;
            RetornouSaldosContas = false;
            RetornouRecebimentosPagamentos = false;
        }
        #endregion
        #region Propriedades
        public Formulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Passes the four query methods as delegates so the form's tabs can trigger searches, and
        /// the callbacks below expect Formulario to hold a FinanceiroFormulario like this one.
        /// </summary>
        public void CriarFormulario()
        {
            Formulario = new FinanceiroFormulario(ObterBalanceteAnualPlanoContas, ObterBalanceteAnualCentroCustos, ObterSaldosContas, ObterRecebimentosPagamentos,
                ObterContas(), _impressaoRelatorioService);
        }

        /// <summary>
        /// Returns a closure over a local list: the first call queries the account service, stores
        /// the result in contas, and later calls reuse that list as long as it is not null.
        /// </summary>
        private Func<IEnumerable<ContaDto>> ObterContas()
        {
            List<ContaDto> contas = null;
            return () => contas ?? (contas = _service.Canal<IContaModuleService, IEnumerable<ContaDto>>(x => x.ObterContas())
                                                     .ToListEmptyWhenNull());
        }

        public void ObterBalanceteAnualPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto)
        {
            // The first lambda runs the remote call and the second receives the outcome;
            // ValorVisivelDre is read from the parameters now, so the callback uses the choice
            // made at request time.
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IDemonstrativoResultadoModuleService, BalancetesAnuaisPlanoContasDto>(
                    service => _resultadoObterBalancetesAnuaisPlanosConta = service.ObterBalancetesAnuaisPlanoContas(parametroPesquisaBalanceteDto).Result);
            }, obj=>RetornoObterBalanceteAnualPlanosConta(obj, parametroPesquisaBalanceteDto.ValorVisivelDre));
        }

        public void ObterBalanceteAnualCentroCustos(BalanceteBaseDto parametroPesquisaBalanceteDto)
        {
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IDemonstrativoResultadoModuleService, BalanceteAnualDto>(
                    service => _resultadoObterBalanceteAnualCentrosCusto = service.ObterBalanceteAnualCentroCustos(parametroPesquisaBalanceteDto).Result
                );
            }, RetornoObterBalanceteAnualCentrosCusto);
        }

        private void RetornoObterBalanceteAnualPlanosConta(object obj, bool valorVisivelDre)
        {
            try
            {
                var exception = obj as Exception;
                // Rethrowing sends a reported failure into the catch below, so every error takes
                // the same dialog path.
                if (exception != null)
                    throw exception;
                var resultado = _resultadoObterBalancetesAnuaisPlanosConta;
                // A null result ends the callback quietly: no tab is updated and the flag stays
                // unchanged.
                if (!resultado.IsNotNull()) 
                    return;

                foreach (var item in Formulario.To<FinanceiroFormulario>().Abas)
                {
                    item.ViewModel.ToDo<FinanceiroBalanceteAnualPlanosContaDetalheViewModel>(x =>
                    {
                        x.SetarResultadoTodos(resultado.Todos);
                        x.SetarResultadoVisivelDre(resultado.VisivelDre);
                        // The displayed set is a new object built by Copiar, separate from the
                        // instances passed to SetarResultadoTodos and SetarResultadoVisivelDre.
                        x.SetarResultado(Copiar(valorVisivelDre ? resultado.VisivelDre : resultado.Todos));
                        RetornouBalanceteAnualPlanosConta = true;
                    });
                }
            }
            catch (Exception e)
            {
                // Shows the inner exception's message when there is one, otherwise the exception's
                // own message.
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
        }

        /// <summary>
        /// Builds a new BalanceteAnualDto with the same field values; Itens and Totais are assigned
        /// directly, not rebuilt, so the copy refers to the same Itens and Totais as the source.
        /// </summary>
        private static BalanceteAnualDto Copiar(BalanceteAnualDto balancete)
        {
            return new BalanceteAnualDto
            {
                IdEmpresa = balancete.IdEmpresa,
                ValorVisivelDre = balancete.ValorVisivelDre,                
                ContaReferencia = balancete.ContaReferencia,
                DataFinal = balancete.DataFinal,
                DataInicial = balancete.DataInicial,
                Consolidado = balancete.Consolidado,                
                Itens = balancete.Itens,
                Totais = balancete.Totais
            };
        }

        private void RetornoObterBalanceteAnualCentrosCusto(object obj)
        {
            try
            {
                var exception = obj as Exception;
                if (exception != null)
                    throw exception;
                // Unlike the plan-of-accounts callback, the stored result is handed to the tabs as
                // is, without a copy.
                if (!_resultadoObterBalanceteAnualCentrosCusto.IsNotNull()) 
                    return;

                foreach (var item in Formulario.To<FinanceiroFormulario>().Abas)
                {
                    item.ViewModel.ToDo<FinanceiroBalanceteAnualCentrosCustoDetalheViewModel>(x =>
                    {
                        x.SetarResultado(_resultadoObterBalanceteAnualCentrosCusto);
                        RetornouBalanceteAnualCentrosCusto = true;
                    });
                }
            }

            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
        }

        /// <summary>
        /// Saldos de contas and recebimentos/pagamentos both take a FluxoCaixaBaseDto but fill
        /// separate fields and are returned through separate callbacks.
        /// </summary>
        public void ObterSaldosContas(FluxoCaixaBaseDto parametroPesquisaSaldoContaDto)
        {
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IDemonstrativoResultadoModuleService, SaldoContaAnualDto>(
                    service => _resultadoObterSaldosContas = service.ObterSaldosContasAnual(parametroPesquisaSaldoContaDto).Result
                );
            }, RetornoObterSaldosContas);
        }

        private void RetornoObterSaldosContas(object obj)
        {
            try
            {
                var exception = obj as Exception;
                if (exception != null)
                    throw exception;
                if (!_resultadoObterSaldosContas.IsNotNull()) 
                    return;

                // Only tabs whose view model is FinanceiroSaldosContasAnualDetalheViewModel get
                // the balances through this callback.
                foreach (var item in Formulario.To<FinanceiroFormulario>().Abas)
                {
                    item.ViewModel.ToDo<FinanceiroSaldosContasAnualDetalheViewModel>(x =>
                    {
                        x.SetarResultado(_resultadoObterSaldosContas);
                        RetornouSaldosContas = true;
                    });
                }
            }

            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
        }

        public void ObterRecebimentosPagamentos(FluxoCaixaBaseDto parametroPesquisaSaldoContaDto)
        {
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IDemonstrativoResultadoModuleService, RecebimentosPagamentosAnualDto>(
                    service => _resultadoObterRecebimentosPagamentos = service.ObterRecebimentosPagamentosAnual(parametroPesquisaSaldoContaDto).Result
                );
            }, RetornoObterRecebimentosPagamentos);
        }

        private void RetornoObterRecebimentosPagamentos(object obj)
        {
            try
            {
                var exception = obj as Exception;
                if (exception != null)
                    throw exception;
                if (!_resultadoObterRecebimentosPagamentos.IsNotNull()) 
                    return;

                // Every matching tab receives the same result object.
                foreach (var item in Formulario.To<FinanceiroFormulario>().Abas)
                {
                    item.ViewModel.ToDo<FinanceiroRecebimentoPagamentoAnualDetalheViewModel>(x =>
                    {
                        x.SetarResultado(_resultadoObterRecebimentosPagamentos);
                        RetornouRecebimentosPagamentos = true;
                    });
                }
            }

            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
        }
        #endregion

        #region Overrides of Dispose
        /// <summary>
        /// The form is disposed and released before the base cleanup, so it must not be used after
        /// this call.
        /// </summary>
        public override void Dispose()
        {
            Formulario?.Dispose();
            Formulario = null;
            base.Dispose();
        }
        #endregion
    }
}
