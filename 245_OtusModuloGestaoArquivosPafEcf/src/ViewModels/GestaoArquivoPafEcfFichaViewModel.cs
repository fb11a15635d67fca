/*
 * Drives the PAF-ECF file screen: one asynchronous command looks at the form's selected tab and
 * runs the matching job through the service channel. The jobs are generating the Redução Z file,
 * generating the stock file, querying pendencies and listing files. Each remote result is handled
 * on the main thread. The loader is hidden first; a fault shows the exception and stops there, and
 * otherwise the text is shown or handed to a callback. The stock path chains generation and then,
 * after a Yes, transmission. The command is enabled only while the selected tab reports Valido,
 * and the form is created on the first navigation parameters.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.GestaoArquivosPafEcf.Views;
using Otus.Modulo.GestaoArquivosPafEcf.ViewModels;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoPafEcfFichaViewModel : FichaBase<ArquivoReducaoZ, GestaoArquivoReducaoZViewModel>
    {
        /// <summary>
        /// Every remote operation goes through _service.Canal, which takes a function over
        /// IEnvioPafEcfModuleService that returns the result text.
        /// </summary>
        private readonly IWService _service;

        public GestaoArquivoPafEcfFichaViewModel(IWService service) : base(string.Empty)
        {
            _service = service;
            // PodeExecutar gates the command, so the button follows the selected tab's validity.
            ExecutarCommand = new AsyncCommand(Executar, PodeExecutar);
        }

        private async Task Executar()
        {
            // Dispatch is by the runtime type of the selected tab; a tab matching none of the four
            // types makes the command do nothing.
            if (GestaoArquivoPafEcfFormulario.ViewModelAbaSelecionada is GestaoArquivoReducaoZViewModel)
            {
                await GerarArquivoReducaoZ();
            }
            if (GestaoArquivoPafEcfFormulario.ViewModelAbaSelecionada is GestaoArquivoEstoqueViewModel)
            {
                await GerarArquivoEstoque();
            }
            if (GestaoArquivoPafEcfFormulario.ViewModelAbaSelecionada is GestaoArquivoConsultaPendenciasViewModel)
            {
                await ConsultarPendencias();
            }
            if (GestaoArquivoPafEcfFormulario.ViewModelAbaSelecionada is GestaoArquivoListarArquivosViewModel)
            {
                await ConsultarArquivos();
            }
        }

        private async Task GerarArquivoReducaoZ()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The DTO carries both the CRZ range and the date range; isPorCrz, set by whichever
            // option (PorCrz or PorData) filled the DTO, tells the call which one applies.
            var arquivo = GestaoArquivoPafEcfFormulario.ToDto<ArquivoReducaoZ>();
            await ExecutarTransmissaoRz(service => service.GerarArquivoReducaoZ(arquivo.CrzInicial, arquivo.CrzFinal, arquivo.NumeroFabricacao, arquivo.isPorCrz, arquivo.DataInicial, arquivo.DataFinal));
        }

        private async Task ExecutarTransmissaoRz(Func<IEnvioPafEcfModuleService, Task<string>> metodo)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // ContinueWith runs whether the call faulted or not, and the dialog and loader work is
            // sent to the main thread through ThreadPrincipal.Executar.
            await _service.Canal(metodo).ContinueWith(x =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (x.IsFaulted)
                    {
                        HelperException.ShowLastException(x.Exception, "");
                        return;
                    }
                    // On success the text is shown and the view closes; on a fault the view stays
                    // open.
                    DialogoFactory.MostrarDialogoConfirma(x.Result, false, HorizontalAlignment.Center);
                    FecharView();
                });
            });
        }

        private async Task GerarArquivoEstoque()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            var viewModel = GestaoArquivoPafEcfFormulario.ViewModelAbaSelecionada as GestaoArquivoEstoqueViewModel;
            var arquivo = new ArquivoEstoque();
            // The tab view model fills the new ArquivoEstoque through the ref parameter, including
            // DataReferencia.
            viewModel.AtualizarDto(ref arquivo);

            // The first argument is always false, and the inventory choice is the selected value
            // of ValoresEscriturarInventario; TransmitirEstoque runs only if the user agrees to
            // transmit.
            await Executar(service => service.GerarArquivoEstoque(false, arquivo.DataReferencia, viewModel.ValoresEscriturarInventario.ItemSelecionado.Value), TransmitirEstoque);
        }

        /// <summary>
        /// Shared runner for calls with a follow-up: every caller, the query paths included, gets
        /// the transmit Yes/No question, and only Yes passes the result text to callback.
        /// </summary>
        private async Task Executar(Func<IEnvioPafEcfModuleService, Task<string>> metodo, Action<string> callback)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            await _service.Canal(metodo).ContinueWith(x =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (x.IsFaulted)
                    {
                        HelperException.ShowLastException(x.Exception, "");
                        return;
                    }
                    if (DialogoFactory.MostrarDialogoSimNao("Deseja transmitir o arquivo gerado?") == MessageBoxResult.Yes)
                    {
                        callback(x.Result);
                    }
                });
            });
        }

        private async void TransmitirEstoque(string resposta)
        {
            DialogoFactory.MostrarDialogoConfirma(resposta, false, HorizontalAlignment.Center);
            // Transmission reuses Executar, so it asks the Yes/No question again before showing
            // its result and closing the view.
            await Executar(service => service.TransmitirEstoques(), texto =>
            {
                DialogoFactory.MostrarDialogoConfirma(texto, false, HorizontalAlignment.Center);
                FecharView();
            });
        }


        private async Task ConsultarPendencias()
        {
            await Executar(service => service.ConsultarPendencias(), PreencherViewModel);
        }

        private void PreencherViewModel(string arquivoXml)
        {
            // The service returns XML text, which is turned into the response object before the
            // tab shows it.
            var arquivoDto = new RespostaConsultarPendenciasContribuinte().ToClass(arquivoXml);
            (GestaoArquivoPafEcfFormulario.ViewModelAbaSelecionada as GestaoArquivoConsultaPendenciasViewModel)
                .PreencherResposta(arquivoDto);
        }

        private async Task ConsultarArquivos()
        {
            await Executar(service => service.ConsultarArquivos(), PreencherViewModelListarArquivos);
        }

        private void PreencherViewModelListarArquivos(string arquivoXml)
        {
            var arquivoDto = new RespostaListarArquivos().ToClass(arquivoXml);
            (GestaoArquivoPafEcfFormulario.ViewModelAbaSelecionada as GestaoArquivoListarArquivosViewModel)
                .PreencherResposta(arquivoDto);
        }

        private bool PodeExecutar()
        {
            // Yields false when the form or the selected tab is null, for example before
            // OnParametroInformado has created the form.
            return GestaoArquivoPafEcfFormulario?.ViewModelAbaSelecionada?.Valido ?? false;
        }

        /// <summary>
        /// Typed view of the base Formulario; it is null when no form exists or the form is of
        /// another type.
        /// </summary>
        public GestaoArquivoPafEcfFormulario GestaoArquivoPafEcfFormulario => Formulario as GestaoArquivoPafEcfFormulario;

        #region Commands

        public ICommand ExecutarCommand { get; set; }

        #endregion

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // An existing form is kept, so a repeated navigation does not reset what the user
                // entered.
                if (!HelperObject.IsNull(Formulario))
                    return;

                Formulario = new GestaoArquivoPafEcfFormulario();
            }
            catch (Exception ex)
            {
                // If the form cannot be built, the error is shown and the view closes.
                HelperException.ShowLastException(ex, "");
                FecharView();
            }
        }
    }
}
