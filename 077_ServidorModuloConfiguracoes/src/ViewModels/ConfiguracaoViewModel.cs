/*
 * Builds the editable server configuration screen. ProjectedAsViewModel reads the local startup
 * file through the initialization service and the DTO's image, transition-time and proxy fields
 * into bindable properties. AtualizarDto writes them back in the reverse direction. The IP and
 * start-minimized flag go to that file, and start-with-Windows becomes adding or removing a
 * scheduled task. Proxy and TempoParaTransicaoDaImagem are only created in ProjectedAsViewModel,
 * so it must run before AtualizarDto. CriarFormulario passes the DTO and the held services on to
 * ConfiguracaoFormulario, and a command downloads the IBPT table archive.
 */
namespace Servidor.Modulo.Configuracoes.ViewModels
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using DevExpress.Mvvm;

    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Windows;

    using Servidor.Infra.Interfaces;
    using Servidor.Infra.Model.TiposConfiguracao;
    using Servidor.Modulo.Configuracoes.Models;

    public class ConfiguracaoViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>, IViewModelPrincipal
    {
        #region Constructors and Destructors

        /// <summary>
        /// Apart from _inicializacaoService and _agendadorDeTarefas, these fields are read only in
        /// CriarFormulario to hand on to the form. _agendadorDeTarefas is not handed on.
        /// </summary>
        private readonly PessoaDto _pessoaDto;
        private readonly ConfiguracaoServidor _configuracaoServidor;
        private readonly IInicializacaoService _inicializacaoService;
        private readonly IBackupService _backupService;
        private readonly IAgendadorDeTarefas _agendadorDeTarefas;
        private readonly IEventPublisher _eventPublisher;
        private readonly IManutencaoService _manutencaoService;
        private readonly IImportarExportarService _importarExportarService;
        private readonly IPafService _pafService;
        private readonly IInstanciaService _instanciaService;

        public ConfiguracaoViewModel(ConfiguracaoServidorDto dto, PessoaDto pessoaDto, ConfiguracaoServidor configuracaoServidor, IInicializacaoService inicializacaoService, IBackupService backupService, IAgendadorDeTarefas agendadorDeTarefas, IEventPublisher eventPublisher, IManutencaoService manutencaoService, IPafService pafService, IInstanciaService instanciaService, IImportarExportarService importarExportarService)
            : base(dto)
        {
            _pafService = pafService;
            _instanciaService = instanciaService;
            _importarExportarService = importarExportarService;
            _pessoaDto = pessoaDto;
            _configuracaoServidor = configuracaoServidor;
            _inicializacaoService = inicializacaoService;
            _backupService = backupService;
            _agendadorDeTarefas = agendadorDeTarefas;
            _eventPublisher = eventPublisher;
            _manutencaoService = manutencaoService;
            // PodeAtualizarTabelaIbpt returns true unconditionally, so the command is always
            // enabled.
            AtualizarTabelaIbptCommand = new DelegateCommand(AtualizarTabelaIbpt, PodeAtualizarTabelaIbpt);
        }

        /// <summary>
        /// Starts the download and returns before it completes. When the task ends, the
        /// continuation picks the failure text if task.IsFaulted and the success text otherwise,
        /// and shows it in a confirmation dialog.
        /// </summary>
        private void AtualizarTabelaIbpt()
        {
            try
            {
                using (var client = new WebClient())
                {
                    // The target path is the IBPT folder under the application's base directory,
                    // file IBPT.zip.
                    client.DownloadFileTaskAsync("https://downloads.example/downloads/ibpt/IBPT.zip", System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IBPT", "IBPT.zip")).ContinueWith((task) =>
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.IsFaulted ? "Não foi possível atualizar a tabela nesse momento.\r\nTente novamente mais tarde." : "Tabela IBPT atualizada com sucesso", false, System.Windows.HorizontalAlignment.Center);
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        private bool PodeAtualizarTabelaIbpt()
        {
            return true;
        }

        /// <summary>
        /// Sets no DTO or services. ProjectedAsViewModel, AtualizarDto and CriarFormulario use
        /// services, so they need the other constructor.
        /// </summary>
        public ConfiguracaoViewModel()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Saved as WindowState.Minimized when true and WindowState.Normal when false.
        /// </summary>
        public bool IniciarMinimizado
        {
            get { return GetProperty(() => IniciarMinimizado); }
            set { SetProperty(() => IniciarMinimizado, value); }
        }

        /// <summary>
        /// Loaded from whether the scheduled task exists. On save it decides whether that task is
        /// added or removed.
        /// </summary>
        public bool IniciarComWindows
        {
            get { return GetProperty(() => IniciarComWindows); }
            set { SetProperty(() => IniciarComWindows, value); }
        }

        /// <summary>
        /// Validation fails when this is null or empty, since AllowEmptyStrings is false.
        /// </summary>
        [Required(ErrorMessage = "O 'Ip' é obrigatório", AllowEmptyStrings = false)]
        public string Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        public ProxyViewModel Proxy
        {
            get { return GetProperty(() => Proxy); }
            set { SetProperty(() => Proxy, value); }
        }

        /// <summary>
        /// Each image is decompressed from the DTO's bytes on load and compressed back into the
        /// same DTO field on save.
        /// </summary>
        public BitmapSource ImagemPontoDeVenda1
        {
            get { return GetProperty(() => ImagemPontoDeVenda1); }
            set { SetProperty(() => ImagemPontoDeVenda1, value); }
        }

        public BitmapSource ImagemPontoDeVenda2
        {
            get { return GetProperty(() => ImagemPontoDeVenda2); }
            set { SetProperty(() => ImagemPontoDeVenda2, value); }
        }

        public BitmapSource ImagemPontoDeVenda3
        {
            get { return GetProperty(() => ImagemPontoDeVenda3); }
            set { SetProperty(() => ImagemPontoDeVenda3, value); }
        }

        public InteiroViewModel TempoParaTransicaoDaImagem
        {
            get { return GetProperty(() => TempoParaTransicaoDaImagem); }
            set { SetProperty(() => TempoParaTransicaoDaImagem, value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// LerConfiguracaoDoArquivo runs first so that Ip and Estado below come from the file
        /// rather than from earlier in-memory values.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            _inicializacaoService.LerConfiguracaoDoArquivo();
            ImagemPontoDeVenda1 = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.Geral.ImagemPontoDeVenda1));
            ImagemPontoDeVenda2 = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.Geral.ImagemPontoDeVenda2));
            ImagemPontoDeVenda3 = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.Geral.ImagemPontoDeVenda3));

            TempoParaTransicaoDaImagem = new InteiroViewModel(Dto.Geral.TempoParaTransicaoDaImagem);

            Ip = _inicializacaoService.Ip;
            // Only Minimized maps to true. A stored Maximized loads as false, and saving then
            // writes Normal.
            IniciarMinimizado = _inicializacaoService.Estado == System.Windows.WindowState.Minimized;
            IniciarComWindows = _agendadorDeTarefas.Existe("Servidor G6");
            Proxy = new ProxyViewModel(Dto.Geral);
            // Proxy must be projected here, because its AtualizarDto reads the wrappers this call
            // creates.
            Proxy.ProjectedAsViewModel();
            
            // SetProperty raises no notification when the value is unchanged, so these two are
            // raised explicitly to refresh bindings after a reload.
            RaisePropertyChanged(() => IniciarMinimizado);
            RaisePropertyChanged(() => IniciarComWindows);
        }

        /// <summary>
        /// Order: local file settings, then the scheduled task, then the file save, then proxy
        /// fields, then images and transition time, then the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            _inicializacaoService.Ip = Ip;
            _inicializacaoService.Estado = IniciarMinimizado ? System.Windows.WindowState.Minimized : System.Windows.WindowState.Normal;

            // Runs on every save, not only when the flag changed, so the task is re-added or
            // re-removed each time.
            InicializacaoComWindows();

            // An exception while saving the file is caught, so the DTO is still updated
            // afterwards.
            try
            {
                _inicializacaoService.SalvarConfiguracaoNoArquivo();
            }
            catch (Exception)
            {
            }
            
            Proxy.AtualizarDto(ref dto);

            var dtoConfiguracao = dto as ConfiguracaoServidorDto;

            // For any other DTO type, the file, the task and the proxy have already been handled,
            // but the images and the base update are skipped.
            if (dtoConfiguracao == null)
                return;

            dtoConfiguracao.Geral.ImagemPontoDeVenda1 = HelperImage.Compress(ImagemPontoDeVenda1);
            dtoConfiguracao.Geral.ImagemPontoDeVenda2 = HelperImage.Compress(ImagemPontoDeVenda2);
            dtoConfiguracao.Geral.ImagemPontoDeVenda3 = HelperImage.Compress(ImagemPontoDeVenda3);
            dtoConfiguracao.Geral.TempoParaTransicaoDaImagem = TempoParaTransicaoDaImagem.Dto;

            base.AtualizarDto(ref dto);
        }

        public IFormulario CriarFormulario()
        {
            return new ConfiguracaoFormulario(Dto, _inicializacaoService, _pessoaDto, _backupService, _eventPublisher, _configuracaoServidor, _manutencaoService, _pafService, _instanciaService, _importarExportarService);
        }

        public override string ToTituloLista()
        {
            return "Configurações";
        }

        public override string ToTituloFicha()
        {
            return "Configuração";
        }

        #endregion

        public ICommand AtualizarTabelaIbptCommand { get; set; }

        /// <summary>
        /// Uses the same task name that ProjectedAsViewModel checks with Existe, so the checkbox
        /// round-trips. The executable's directory comes from ConstantesDeNomes.DiretorioServidor.
        /// </summary>
        private void InicializacaoComWindows()
        {
            if (IniciarComWindows)
            {
                _agendadorDeTarefas.Adicionar("Servidor G6", "ServidorG6.exe", ConstantesDeNomes.DiretorioServidor);
            }
            else
            {
                _agendadorDeTarefas.Remover("Servidor G6");
            }
        }
    }
}
