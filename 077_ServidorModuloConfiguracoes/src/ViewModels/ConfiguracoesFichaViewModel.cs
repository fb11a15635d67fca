/*
 * Hosts the configuration screen and saves it. The constructor resolves the configuration app
 * service and event publisher through the instance service and subscribes to ParametroInformado.
 * When navigation supplies the company, configuration and authorization, it builds
 * ConfiguracaoServidor and a ConfiguracaoViewModel, and that view model's form becomes Formulario.
 * Persistir saves the form's DTO under the remembered company id and then publishes a
 * service-restart event.
 */
namespace Servidor.Modulo.Configuracoes.ViewModels
{
    using System.Threading.Tasks;

    using Prism.Regions;

    using MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo;
    using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Windows;

    using Servidor.Infra;
    using Servidor.Infra.Interfaces;
    using Servidor.Infra.Model;
    using Servidor.Modulo.Configuracoes.Models;

    public class ConfiguracoesFichaViewModel : FichaBasePersistirServidor<ConfiguracaoServidorDto, ConfiguracaoViewModel>
    {
        #region Fields

        private readonly IConfiguracaoServidorAppService _configuracaoServidorAppService;
        private readonly IEventPublisher _eventPublisher;
        private readonly IInstanciaService _instanciaService;
        private readonly IPafService _pafService;

        private readonly IInicializacaoService _inicializacaoService;
        private readonly IBackupService _backupService;
        private readonly IManutencaoService _manutencaoService;
        private readonly IImportarExportarService _importarExportarService;
        /// <summary>
        /// Set only in OnParametroInformado. Persistir passes it to Salvar, so it is null if saving
        /// happens before parameters arrive.
        /// </summary>
        private string _idEmpresa;

        #endregion

        #region Constructors and Destructors

        public ConfiguracoesFichaViewModel(IInstanciaService instanciaService, IInicializacaoService inicializacaoService, IBackupService backupService, IManutencaoService manutencaoService, IPafService pafService, IImportarExportarService importarExportarService)
            : base(string.Empty)
        {
            _instanciaService = instanciaService;
            _inicializacaoService = inicializacaoService;
            _backupService = backupService;
            _manutencaoService = manutencaoService;
            _pafService = pafService;
            _importarExportarService = importarExportarService;

            _configuracaoServidorAppService = instanciaService.RetornarInstancia<IConfiguracaoServidorAppService>();
            _eventPublisher = instanciaService.RetornarInstancia<IEventPublisher>();

            // Removed again in Dispose.
            this.ParametroInformado += OnParametroInformado;
        }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Each as-cast yields null when the value is of another type. empresaDto is
            // dereferenced below, so a null company throws there.
            var empresaDto = navigationParameters["Empresa"] as PessoaDto;
            var configuracaoDto = navigationParameters["Configuracao"] as ConfiguracaoServidorDto;
            var autorizacaoDto = navigationParameters["Autorizacao"] as AutorizacaoDto;

            var configuracao = new ConfiguracaoServidor(empresaDto, configuracaoDto, autorizacaoDto);
            _idEmpresa = empresaDto.Id;
            // Each parameter delivery creates a new scheduler via AgendadorDeTarefas.Criar and a
            // new form, replacing any previous one.
            this.Formulario = new ConfiguracaoViewModel(configuracaoDto, empresaDto, configuracao, _inicializacaoService, _backupService, AgendadorDeTarefas.Criar(), _eventPublisher, _manutencaoService,_pafService, _instanciaService, _importarExportarService).CriarFormulario();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Salvar runs synchronously. The StartNew task only returns the same DTO, to satisfy the
        /// async signature.
        /// </summary>
        protected override async Task<ConfiguracaoServidorDto> Persistir(IFormularioEntity formulario)
        {
            var configuracao = formulario.ToDto<ConfiguracaoServidorDto>();

            _configuracaoServidorAppService.Salvar(configuracao, _idEmpresa);
            // Published only after Salvar returns, so a throwing Salvar raises no restart event.
            _eventPublisher.Publish(new ReiniciarServicoEvent(true));
            var result = await Task.Factory.StartNew(() =>
            {
                return configuracao;
            });

            return result;
        }

        #endregion

        public override void FecharView()
        {
            // Navigates to ServicosFichaView with an empty callback and no parameters.
            this.Navegar("ServicosFichaView", result =>
            {
            }, null);
        }


        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }
    }
}
