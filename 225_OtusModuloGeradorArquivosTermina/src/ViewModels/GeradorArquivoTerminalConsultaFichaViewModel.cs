/*
 * Drives the screen that requests terminal price-lookup files. The ficha view model creates its
 * form once, on the first navigation parameters, and enables ExecutarCommand only while that form
 * is valid. Executing copies the form into a DTO, shows a loader, and calls the generation
 * service. When that task finishes, the continuation hides the loader, reports any fault or
 * failure, and offers to open the output directory. The form class adds the single tab whose view
 * model supplies that directory.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DialogoFactory = MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory;
using HelperException = MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException;

namespace Otus.Modulo.GeradorArquivosTerminalConsulta.ViewModels
{
    /// <summary>
    /// Module shell that places the ficha view into the module's region through ModuloBase.
    /// </summary>
    public class GeradorArquivosTerminalConsultaViewModel : ModuloBase
    {
        public GeradorArquivosTerminalConsultaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGeradorArquivosTerminalConsultaRegion,
                typeof(Views.GeradorArquivoTerminalConsultaFichaView).Name, new ResolucaoBase())
        {
        }
    }

    /// <summary>
    /// Holds the form and the generate command for the screen.
    /// </summary>
    public class GeradorArquivoTerminalConsultaFichaViewModel : FichaBase<GeradorArquivoTerminalConsultaDto, GeradorArquivoTerminalConsultaViewModel>
    {
        private readonly IWService _service;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private readonly IGeradorArquivosTerminalConsultaService _geradorArquivosTerminalConsultaService;

        public GeradorArquivoTerminalConsultaFichaViewModel(
            IWService service,
            IConfiguracaoClientService configuracaoClientService,
            IGeradorArquivosTerminalConsultaService geradorArquivosTerminalConsultaService) : base(string.Empty)
        {
            _service = service;
            _configuracaoClientService = configuracaoClientService;
            _geradorArquivosTerminalConsultaService = geradorArquivosTerminalConsultaService;
            // PodeExecutar gates the command, so it stays disabled until a valid form exists.
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // A form that already exists is kept, so later navigations do not reset what the
                // user entered.
                if (!HelperObject.IsNull(Formulario)) return;

                GeradorArquivoTerminalConsultaDto geradorArquivoTerminalConsultaDto =
                    new GeradorArquivoTerminalConsultaDto();

                Formulario =
                    new GeradorArquivoTerminalConsultaViewModel(geradorArquivoTerminalConsultaDto, _configuracaoClientService)
                        .CriarFormulario();
            }
            catch (Exception e)
            {
                // On failure the message and any inner message are shown, and then the view
                // closes.
                DialogoFactory.MostrarDialogoConfirma(e.Message + Environment.NewLine + e.InnerException?.Message);
                FecharView();
            }
        }

        private bool PodeExecutar()
        {
            return Formulario != null && Formulario.Valido;
        }

        private GeradorArquivoTerminalConsultaDto _geradorArquivoTerminalConsultaDto;

        /// <summary>
        /// Runs in four steps: copy the form into a DTO, show the loader, start generation, and
        /// report the outcome from the continuation.
        /// </summary>
        private void Executar()
        {
            // If Formulario is not an IFormularioEntity, the DTO becomes null and is still passed
            // to the service.
            _geradorArquivoTerminalConsultaDto =
                (Formulario as IFormularioEntity)?.ToDto<GeradorArquivoTerminalConsultaDto>();

            LoaderProcessoService.MostrarLoader("Gerando arquivo...");

            _geradorArquivosTerminalConsultaService.GerarAsync(_geradorArquivoTerminalConsultaDto, DiretorioArquivo)
                .ContinueWith(task =>
                {
                    try
                    {
                        // The loader is hidden first, so it goes away on fault, failure and
                        // success alike.
                        LoaderProcessoService.EsconderLoader();

                        // A faulted task is shown and stops here; task.Result is read only after
                        // this check, so the continuation does not throw for that task.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        ResultadoGeracaoArquivosTerminalConsulta resultado = task.Result;

                        if (!resultado.Sucesso)
                        {
                            DialogoFactory.MostrarDialogoConfirma(resultado.MensagemErro ?? "Falha ao gerar arquivo(s).");
                            return;
                        }

                        var messageBoxResult = DialogoFactory.MostrarDialogoSimNao("Arquivo(s) gerado(s) com sucesso. Abrir o diretório?");

                        // The directory is read again through DiretorioArquivo, so Explorer opens
                        // whatever the form holds at this moment.
                        if (messageBoxResult == MessageBoxResult.Yes)
                            Process.Start("explorer.exe", DiretorioArquivo);
                    }
                    catch (Exception e)
                    {
                        HelperException.ShowLastException(e);
                    }
                });
        }

        public ICommand ExecutarCommand { get; set; }

        /// <summary>
        /// Null when the form is not a GeradorArquivoTerminalConsultaFormulario, when it has no
        /// tabs, or when the first tab's view model is not of the expected type.
        /// </summary>
        private string DiretorioArquivo
        {
            get
            {
                var formulario = Formulario as GeradorArquivoTerminalConsultaFormulario;

                var baseViewModel = formulario?.Abas.FirstOrDefault()?.ViewModel as GeradorArquivoTerminalConsultaViewModel;

                return baseViewModel?.Diretorio;
            }
        }

        /// <summary>
        /// Clears the command reference before base cleanup.
        /// </summary>
        public override void Dispose()
        {
            ExecutarCommand = null;
            base.Dispose();
        }
    }

    /// <summary>
    /// Form whose single tab wraps the generator view model built over the same DTO, which
    /// DiretorioArquivo later reads.
    /// </summary>
    public class GeradorArquivoTerminalConsultaFormulario : FormularioEntity<GeradorArquivoTerminalConsultaDto>
    {
        public GeradorArquivoTerminalConsultaFormulario(GeradorArquivoTerminalConsultaDto dto,
            IConfiguracaoClientService configuracaoClientService) : base(dto)
        {
            AdicionarProjetarAbas(new GeradorArquivoAbaViewModel(new GeradorArquivoTerminalConsultaViewModel(Dto, configuracaoClientService)));
        }
    }
}
