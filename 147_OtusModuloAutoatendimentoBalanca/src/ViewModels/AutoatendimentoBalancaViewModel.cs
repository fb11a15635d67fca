/*
 * Drives the self-service scale screen. When navigation parameters arrive, it loads an
 * AutoatendimentoBalancaDto through the WCF channel and picks a weight-capture view model based on
 * configuration. It then builds the manual-items view model around that capture's delegates. The
 * "ignore substitute product" flag lives here and is shared with the capture view model: the
 * capture reads it through a getter lambda and clears it through a callback.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
    using Infraestrutura.ViewModels;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using Prism.Regions;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Infraestrutura.Interfaces;
    using Infraestrutura.Models;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Config;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;

    public class AutoatendimentoBalancaViewModel : BaseMinimizar
    {
        #region IgnorarProdutoSubstituto

        /// <summary>
        /// These services are handed on to whichever capture view model gets created; this class
        /// does not call them itself.
        /// </summary>
        private readonly IBalancaService _balancaService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IWService _service;

        public bool AtivouIgnorarProdutoSubstituto
        {
            get { return GetProperty(() => AtivouIgnorarProdutoSubstituto); }
            set { SetProperty(() => AtivouIgnorarProdutoSubstituto, value); }
        }

        /// <summary>
        /// The toggle is blocked only while the capture's quantity modal is open. If CapturaPeso is
        /// still null because loading has not finished, the `?? false` lets the toggle proceed.
        /// </summary>
        private void IgnorarProdutoSubstituto()
        {
            if (CapturaPeso?.ModalQuantidadeAberta ?? false)
                return;

            AtivouIgnorarProdutoSubstituto = !AtivouIgnorarProdutoSubstituto;
        }

        #endregion

        public AutoatendimentoBalancaViewModel(IBalancaService balancaService, IImpressoraNaoFiscalService impressoraNaoFiscalService, IWService service)
        {
            _balancaService = balancaService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _service = service;
            NomeFantasia = DadosSistema.EmpresaLogada.Fantasia;
            IgnorarProdutoSubstitutoCommand = new DelegateCommand(IgnorarProdutoSubstituto);
        }

        public string NomeFantasia
        {
            get { return GetProperty(() => NomeFantasia); }
            set { SetProperty(() => NomeFantasia, value); }
        }

        public ItensLancamentoManualViewModel ItensLancamentoManual
        {
            get { return GetProperty(() => ItensLancamentoManual); }
            set { SetProperty(() => ItensLancamentoManual, value); }
        }

        public CapturaPesoViewModel CapturaPeso
        {
            get { return GetProperty(() => CapturaPeso); }
            set { SetProperty(() => CapturaPeso, value); }
        }

        /// <summary>
        /// This is async void, so callers cannot await it. Errors are reported and the view is
        /// closed instead of letting them propagate.
        /// </summary>
        protected override async void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                ConfiguracaoAutoatendimento configuracaoClient = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ConfiguracaoAutoatendimento;

                // When there is no autoatendimento configuration or no fixed-product reference, an
                // empty string is sent. ContinueWith runs whether the call succeeds or fails, so a
                // service fault reaches the IsFaulted branch below rather than the outer catch.
                await _service.Canal<IAutoatendimentoBalancaModuleService, Task<AutoatendimentoBalancaDto>>(x => x.Obter(configuracaoClient?.ProdutoFixoReferencia ?? string.Empty)).ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            FecharView();
                            return;
                        }

                        AutoatendimentoBalancaDto autoatendimento = task.Result;

                        // A value of 2 selects the printing capture; any other value selects the
                        // comanda capture. Both receive a getter lambda, so they read the flag's
                        // current value rather than a copy taken at construction.
                        if (DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.TipoFinalizacaoAutoatendimentoBalanca.Valor == 2)
                            CapturaPeso = new ImpressaoCapturaPesoViewModel(_balancaService, _impressoraNaoFiscalService, autoatendimento, () => AtivouIgnorarProdutoSubstituto, DesativarIgnorarProdutoSubstituto);
                        else
                        {
                            // Automatic comanda numbering cannot work without a configured
                            // sequence reference, so that combination throws before the comanda
                            // capture is built.
                            if (DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.GerarNumeracaoComandaAutoatendimentoAutomaticamente.Valor && HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.SequenciaComandaAutoatendimento.Referencia))
                                throw new Exception("Sequência de numeração para comandas lançados pelo 'Autoatendimento' não encontrada");

                            CapturaPeso = new ComandaCapturaPesoViewModel(_balancaService, _service, autoatendimento, () => AtivouIgnorarProdutoSubstituto, DesativarIgnorarProdutoSubstituto, _impressoraNaoFiscalService);
                        }

                        // This must run after CapturaPeso is assigned, because the manual items
                        // are bound to that specific instance's ProcessarItemManual and
                        // PodeProcessarItemManual.
                        ItensLancamentoManual = new ItensLancamentoManualViewModel(autoatendimento, CapturaPeso.ProcessarItemManual, CapturaPeso.PodeProcessarItemManual);
                    });
                });

                // This runs only after the awaited continuation has finished, so the capture and
                // item view models already exist by then.
                base.OnParametroInformado(sender, navigationParameters);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
                FecharView();
            }
        }

        /// <summary>
        /// The capture view models receive this as a callback so they can reset the flag.
        /// </summary>
        private void DesativarIgnorarProdutoSubstituto()
        {
            AtivouIgnorarProdutoSubstituto = false;
        }

        public override void Dispose()
        {
            // The null-conditional calls cover disposal before loading has assigned the child view
            // models. The children are disposed before the base class.
            ItensLancamentoManual?.Dispose();
            CapturaPeso?.Dispose();

            base.Dispose();
        }

        public ICommand IgnorarProdutoSubstitutoCommand { get; set; }
    }
}
