/*
 * Backs the scale file generator screen. On the first parameter notification the ficha builds a
 * form around a new DTO, and the command stays disabled until that form reports itself valid. When
 * the command runs, the form is converted to a DTO, a loader is shown, and GerarAsync runs with
 * the directory read from the form's first tab. A continuation hides the loader and then reports a
 * fault, reports a failure message, or offers to open the directory in Explorer.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosBalanca.ViewModels
{
    public class GeradorArquivoBalancaFichaViewModel :
        FichaBase<GeradorArquivoBalancaDto, GeradorArquivoBalancaViewModel>
    {
        private readonly IWService _service;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private readonly IGeradorArquivosBalancaService _geradorArquivosBalancaService;
        private GeradorArquivoBalancaDto _geradorArquivoBalancaDto;

        public GeradorArquivoBalancaFichaViewModel(IWService service,
            IConfiguracaoClientService configuracaoClientService,
            IGeradorArquivosBalancaService geradorArquivosBalancaService)
            : base(string.Empty)
        {
            _service = service;
            _configuracaoClientService = configuracaoClientService;
            _geradorArquivosBalancaService = geradorArquivosBalancaService;
            // PodeExecutar is the command's can-execute check, so generation is only offered once
            // a form exists and reports itself valid.
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // The form is built only on the first notification. Later navigations keep the
                // existing form and whatever the user entered.
                if (!Formulario.IsNull())
                    return;

                var dto = new GeradorArquivoBalancaDto();
                Formulario =
                    new GeradorArquivoBalancaViewModel(dto, _configuracaoClientService).CriarFormulario();
            }
            catch (Exception e)
            {
                // The inner exception's message is appended, or nothing if there is none, and the
                // view is closed so the screen does not stay open without a form.
                DialogoFactory.MostrarDialogoConfirma(e.Message + Environment.NewLine + e.InnerException?.Message,
                    false, HorizontalAlignment.Center);
                FecharView();
            }
        }

        private bool PodeExecutar()
        {
            return Formulario != null && Formulario.Valido;
        }

        private void Executar()
        {
            // ToDto is reached through IFormularioEntity; if Formulario does not implement it, the
            // service receives a null DTO.
            _geradorArquivoBalancaDto = (Formulario as IFormularioEntity)?.ToDto<GeradorArquivoBalancaDto>();
            LoaderProcessoService.MostrarLoader("Gerando arquivo...");

            // The continuation runs once the task ends, whether it succeeded or faulted. Hiding
            // the loader first clears it on every outcome.
            _geradorArquivosBalancaService.GerarAsync(_geradorArquivoBalancaDto, DiretorioArquivo)
                .ContinueWith(task =>
                {
                    try
                    {
                        LoaderProcessoService.EsconderLoader();

                        // A faulted task is routed to the exception helper before task.Result is
                        // touched, since reading Result on a faulted task would rethrow.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception, "", false, false);
                            return;
                        }

                        var resultado = task.Result;
                        // When the result reports failure without a message, a generic text is
                        // shown instead.
                        if (!resultado.Sucesso)
                        {
                            DialogoFactory.MostrarDialogoConfirma(
                                resultado.MensagemErro ?? "Falha ao gerar arquivo(s).",
                                false, HorizontalAlignment.Center);
                            return;
                        }

                        if (DialogoFactory.MostrarDialogoSimNao(
                            "Arquivo(s) gerado(s) com sucesso. Abrir o diretório?",
                            false, 0, HorizontalAlignment.Center) == MessageBoxResult.Yes)
                        {
                            Process.Start("explorer.exe", DiretorioArquivo);
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors raised while showing dialogs or starting Explorer are caught
                        // here, because nothing observes the continuation's own task.
                        HelperException.ShowLastException(e, "", false, false);
                    }
                });
        }

        public ICommand ExecutarCommand { get; set; }

        /// <summary>
        /// The chain casts the form, takes its first tab and casts that tab's view model. A wrong
        /// type or an empty tab list gives null instead of throwing.
        /// </summary>
        private string DiretorioArquivo =>
            ((Formulario as GeradorArquivoBalancaFormulario)?.Abas.FirstOrDefault()?.ViewModel as
                GeradorArquivoBalancaViewModel)?.Diretorio;

        public override void Dispose()
        {
            ExecutarCommand = null;
            base.Dispose();
        }
    }

    /// <summary>
    /// Form entity over the DTO with one main tab, whose view model is built on the same Dto
    /// instance.
    /// </summary>
    public class GeradorArquivoBalancaFormulario : FormularioEntity<GeradorArquivoBalancaDto>
    {
        public GeradorArquivoBalancaFormulario(GeradorArquivoBalancaDto dto,
            IConfiguracaoClientService configuracaoClientService) : base(dto)
        {
            this.AdicionarProjetarAbas(new IAbaViewModelBase[]
            {
                new GeradorArquivoAbaViewModel(
                    new GeradorArquivoBalancaViewModel(Dto, configuracaoClientService))
            });
        }
    }

    public class GeradorArquivoAbaViewModel : AbaPrincipalViewModelBase
    {
        /// <summary>
        /// The tab caption and title are fixed; the wrapped view model supplies the tab's content.
        /// </summary>
        public GeradorArquivoAbaViewModel(IViewModelPrincipal viewModel) : base("BALANÇA", "Gerador de arquivos",
            viewModel)
        {
        }
    }
}
