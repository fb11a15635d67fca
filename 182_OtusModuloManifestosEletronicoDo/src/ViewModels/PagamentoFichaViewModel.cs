/*
 * Form for a single MDF-e payment, opened through navigation. OnParametroInformado reads the
 * callbacks, the MDF-e id and the Evento flag, then creates the form. That order matters because
 * the form is built with the flag. On save in normal mode, the payment DTO goes back to the
 * caller's selection callback. In event mode, it goes to the service after the user confirms, and
 * the updated MDF-e goes to the second callback.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Principal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using static Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class PagamentoFichaViewModel : FichaBase<PagamentoMdfeDto, PagamentoViewModel>
    {
        readonly IWService _service;
        SelecaoNavigateParameterCallBack<PagamentoMdfeDto> _selecaoNavigateParameterCallBack;        
        SelecaoNavigateParameterCallBack<ManifestoEletronicoDocumentoFiscalDto> _mdfeNavigateParameterCallBack;        
        /// <summary>
        /// Set from the "Evento" navigation parameter; selects between returning the payment and
        /// sending it as an event.
        /// </summary>
        bool _evento;
        /// <summary>
        /// MDF-e id sent with the payment event; read from "IdMDFe".
        /// </summary>
        string _mdfeId;

        public PagamentoFichaViewModel(IWService service)
         : base("Pagamento MDF-e")
        {
            _service = service;
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        /// <summary>
        /// Save is enabled only when a form exists and reports itself valid.
        /// </summary>
        bool PodeGravar()
        {
            return HelperObject.IsNotNull(Formulario) && Formulario.Valido;
        }

        Task Gravar()
        {
            var dto = ((PagamentoFormulario)Formulario).ToDto<PagamentoMdfeDto>();

            if (_evento)
            {
                // If the user answers No, nothing is saved and the view stays open.
                if (DialogoFactory.MostrarDialogoSimNao("Deseja gravar e enviar o evento de pagamento?") == System.Windows.MessageBoxResult.Yes)
                {
                    dto.IsEvento = true;


                    LoaderProcessoService.MostrarLoader("Processando...");

                    // The service call runs asynchronously; Gravar returns a completed task at
                    // once, so the command does not wait for the server.
                    _service.Canal<IManifestoEletronicoDocumentoFiscalModuleService, Task<ManifestoEletronicoDocumentoFiscalDto>>
                        (service => service.AdicionarPagamento(_mdfeId, dto))
                    .ContinueWith((task) =>
                    {
                        // The continuation runs off the UI thread, so the loader and view are
                        // handled through ThreadPrincipal.
                        ThreadPrincipal.Executar(() =>
                        {
                            LoaderProcessoService.EsconderLoader();

                            // On failure the exception is shown and the view stays open so the
                            // user can retry.
                            if (task.IsFaulted)
                                HelperException.ShowLastException(task.Exception);
                            else
                            {
                                _mdfeNavigateParameterCallBack?.CallBack(task.Result);
                                this.FecharView();
                            }
                        });
                    });
                }
            }
            else
            {
                _selecaoNavigateParameterCallBack?.CallBack(dto);
                this.FecharView();
            }            

            return Task.CompletedTask;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The "as" casts leave a callback null when its value has another type, and the "?."
            // calls below then skip it.
            _selecaoNavigateParameterCallBack = navigationParameters[typeof(SelecaoNavigateParameterCallBack<PagamentoMdfeDto>).Name] as SelecaoNavigateParameterCallBack<PagamentoMdfeDto>;
            _mdfeNavigateParameterCallBack = navigationParameters[typeof(SelecaoNavigateParameterCallBack<ManifestoEletronicoDocumentoFiscalDto>).Name] as SelecaoNavigateParameterCallBack<ManifestoEletronicoDocumentoFiscalDto>;
            _mdfeId = navigationParameters["IdMDFe"] as string;             

            // Any value that is not a bool counts as false.
            _evento = navigationParameters["Evento"] is bool ? (bool)navigationParameters["Evento"] : false;

            // The form is created only on the first parameter pass, after _evento is set, so later
            // passes keep the user's entries.
            if (Formulario == null)
            {
                CriarFormulario();
            }

            DisableConfirmOnClose();
        }

        protected override void CriarFormulario()
        {
            base.Formulario = new PagamentoFormulario(new PagamentoMdfeDto(), _evento);
        }

        public ICommand GravarCommand { get; set; }
    }
}
