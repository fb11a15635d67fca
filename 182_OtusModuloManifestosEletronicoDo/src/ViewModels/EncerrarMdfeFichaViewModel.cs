/*
 * Form screen that closes an MDF-e by sending an access key and protocol to the module service.
 * Navigation parameters can prefill both values. CriarFormulario builds a new form with one
 * closing tab. OnParametroInformado and EncerrarMdfe both reach that tab's EncerrarMdfeViewModel
 * through the form's Abas list. The command is enabled only while the form is valid, and after a
 * non-faulted call the screen closes without a confirmation prompt.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Report;
using Otus.Infraestrutura.ViewModels;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class EncerrarMdfeFichaViewModel : FichaBase<ManifestoEletronicoDocumentoFiscalDto, EncerrarMdfeViewModel>
    {
        #region Atributos

        private readonly IWService _service;

        #endregion

        #region Construtores

        public EncerrarMdfeFichaViewModel(IWService service) : base("Encerrar MDF-e")
        {
            _service = service;

            EncerrarMdfeCommand = new AsyncCommand(EncerrarMdfe, PodeEncerrarMdfe);
        }

        #endregion

        #region ICommand

        public ICommand EncerrarMdfeCommand { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns false while no form exists yet, so the command stays disabled until
        /// CriarFormulario has run.
        /// </summary>
        private bool PodeEncerrarMdfe()
        {
            return Formulario?.Valido ?? false;
        }

        /// <summary>
        /// Shows a loader and calls Encerrar on the service channel with the key and protocol. The
        /// result is handled in a continuation marshalled to the main thread, because that code
        /// touches dialogs and the view.
        /// </summary>
        private Task EncerrarMdfe()
        {
            var dados = ((EncerrarMdfeFormulario)Formulario).Abas.FirstOrDefault(aba => aba is EncerrarMdfeAbaViewModel) as EncerrarMdfeAbaViewModel;
            var viewModel = dados.ViewModel as EncerrarMdfeViewModel;

            LoaderProcessoService.MostrarLoader("Encerrando...");

            return _service.Canal<IManifestoEletronicoDocumentoFiscalModuleService, Task<ManifestoEletronicoDocumentoFiscalDto>>(
                    service => service.Encerrar(viewModel.ChaveAcesso, viewModel.NumeroProtocolo))
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        // The loader is hidden before the fault check, so it is removed on both
                        // the failure and the success path.
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        DialogoFactory.MostrarDialogoConfirma($"MDF-e {viewModel.ChaveAcesso} encerrado com sucesso.");
                        // Confirmation on close is turned off before FecharView, so closing after
                        // success does not prompt the user.
                        DisableConfirmOnClose();
                        FecharView();
                    });
                });


        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // Both values are read before the base call, and the form is rebuilt afterwards. Any
            // earlier form and the values typed into it are therefore replaced.
            var chaveAcessoNaoEncerrado = navigationParameters["ChaveAcessoNaoEncerrado"] as string;
            var procotoloNaoEncerrado = navigationParameters["ProcotoloNaoEncerrado"] as string;

            base.OnParametroInformado(sender, navigationParameters);

            CriarFormulario();

            // Prefill happens only when both key and protocol are present; if either is null or
            // empty, both fields of the new form stay unset.
            if (!chaveAcessoNaoEncerrado.IsNullOrEmpty() && !procotoloNaoEncerrado.IsNullOrEmpty())
            {
                var dados = ((EncerrarMdfeFormulario)Formulario).Abas.FirstOrDefault(aba => aba is EncerrarMdfeAbaViewModel) as EncerrarMdfeAbaViewModel;
                var viewModel = dados.ViewModel as EncerrarMdfeViewModel;

                viewModel.ChaveAcesso = chaveAcessoNaoEncerrado;
                viewModel.NumeroProtocolo = procotoloNaoEncerrado;
            }
        }

        protected override void CriarFormulario()
        {
            Formulario = new EncerrarMdfeFormulario(new ManifestoEletronicoDocumentoFiscalDto());
        }

        #endregion
    }
}
