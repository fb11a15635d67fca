/*
 * Drives the label-file generation form. On first navigation it builds the form from an empty DTO.
 * Its execute command turns the form into a DTO and hands it, with the chosen folder, to the
 * generation service. The command is enabled only while a form exists and reports itself valid.
 * Results come back in a continuation that hides the loader, reports failures and offers to open
 * the output folder in Explorer.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Dialogos;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;
using Otus.Modulo.GeradorArquivosEtiquetas.Views;
using Prism.Regions;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.GeradorArquivosEtiquetas.ViewModels
{
    public class GeradorArquivoEtiquetasFichaViewModel : FichaBase<GeradorArquivoEtiquetasDto, GeradorArquivoEtiquetasViewModel>
    {
        #region Atributos

        
        readonly IWService _service;
        readonly IConfiguracaoClientService _configuracaoClientService;
        readonly IGeradorArquivosEtiquetasService _geradorArquivosEtiquetasService;
        /// <summary>
        /// Holds the DTO of the latest run; each Executar call overwrites it.
        /// </summary>
        GeradorArquivoEtiquetasDto _geradorArquivoEtiquetasDto;

        #endregion

        #region Construtores

        public GeradorArquivoEtiquetasFichaViewModel(IWService service, IConfiguracaoClientService configuracaoClientService, IGeradorArquivosEtiquetasService geradorArquivosEtiquetasService)
            : base(String.Empty)
        {
            _service = service;
            _configuracaoClientService = configuracaoClientService;
            _geradorArquivosEtiquetasService = geradorArquivosEtiquetasService;
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar);
        }

        #endregion

        #region Métodos Virtuais

        /// <summary>
        /// Runs when navigation parameters arrive. An existing form is kept, so returning to the
        /// view does not reset what the user entered. If building the form throws, the error
        /// message and any inner message are shown and the view is closed.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                if (HelperObject.IsNotNull(Formulario))
                    return;

                var dto = new GeradorArquivoEtiquetasDto();

                // This view model instance only builds the form. The form's constructor creates
                // its own view model for the tab, and that one is what the user edits.
                Formulario = new GeradorArquivoEtiquetasViewModel(dto, _configuracaoClientService).CriarFormulario();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message + Environment.NewLine + ex.InnerException?.Message);
                FecharView();
            }
        }

        #endregion
        
        #region Propriedades
        
        public ICommand ExecutarCommand { get; set; }

        /// <summary>
        /// Reads the folder from the view model of the form's first tab. Any missing link in the
        /// chain yields null: a different form type, no tab, or a different view model type.
        /// </summary>
        string DiretorioArquivo => ((Formulario as GeradorArquivoEtiquetasFormulario)?.Abas.FirstOrDefault()?.ViewModel as GeradorArquivoEtiquetasViewModel)?.Diretorio;
        
        #endregion

        #region Métodos

        bool PodeExecutar() => HelperObject.IsNotNull(Formulario) && Formulario.Valido;

        void Executar()
        {
            // A form that is not an IFormularioEntity gives a null DTO, which is still passed to
            // the service.
            _geradorArquivoEtiquetasDto = (Formulario as IFormularioEntity)?.ToDto<GeradorArquivoEtiquetasDto>();

            LoaderProcessoService.MostrarLoader("Gerando arquivo...");
            _geradorArquivosEtiquetasService.GerarAsync(_geradorArquivoEtiquetasDto, DiretorioArquivo).ContinueWith(task =>
            {
                try
                {
                    // Hidden first, so the loader is gone whichever branch follows, including the
                    // catch.
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    var resultado = task.Result;

                    if (!resultado.Sucesso)
                    {
                        DialogoFactory.MostrarDialogoConfirma(resultado.MensagemErro ?? "Falha ao gerar arquivo(s).");
                        return;
                    }

                    if (DialogoFactory.MostrarDialogoSimNao("Arquivo(s) gerado(s) com sucesso. Abrir o diretório?") == MessageBoxResult.Yes)
                    {
                        // DiretorioArquivo is read again here rather than captured before the
                        // call.
                        Process.Start("explorer.exe", DiretorioArquivo);
                    }
                }
                catch (Exception ex)
                {
                    HelperException.ShowLastException(ex);
                }
            });
        }

        #endregion

        #region IDisposable

        public override void Dispose()
        {
            ExecutarCommand = null;

            base.Dispose();
        }

        #endregion
    }
}
