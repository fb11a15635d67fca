/*
 * Builds the server configuration form as a set of tabs sharing one ConfiguracaoServidorDto. Some
 * tabs are always added, and others depend on the logged-in user or the installation. The backup
 * tab needs the emitter to be the matrix, and the maintenance tabs need a support or reseller
 * login. The DigiWeb maintenance tab also needs a dashboard server address to load. After all tabs
 * are added, a handler on tab changes asks non-reseller users for a password before the reseller
 * data tab can stay selected.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Crosscutting.Windows;
using Servidor.Infra.Interfaces;
using Servidor.Modulo.Configuracoes.Models;
using Servidor.Modulo.Configuracoes.ViewModels.NFe;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ConfiguracaoFormulario : ServicoFormulario<ConfiguracaoServidorDto>
    {
        private readonly ConfiguracaoServidor _configuracaoServidor;
        private readonly IInstanciaService _instanciaService;
        private readonly DashboardEnderecoServidor _dashboardEnderecoServidor;

        public ConfiguracaoFormulario(ConfiguracaoServidorDto dto, IInicializacaoService inicializacaoService, PessoaDto pessoaDto, IBackupService backupService, IEventPublisher eventPublisher, ConfiguracaoServidor configuracaoServidor, IManutencaoService manutencaoService, IPafService pafService, IInstanciaService instanciaService, IImportarExportarService importarExportarService) : base(dto)
        {
            _configuracaoServidor = configuracaoServidor;
            _instanciaService = instanciaService;
            // Loaded before the tab groups are added, because AdicionarAbasManutencao checks it
            // for null to decide on the DigiWeb tab.
            _dashboardEnderecoServidor = DashboardEnderecoServidor.Carregar();

            // The groups run in this fixed sequence, each adding its tabs through
            // AdicionarProjetarAbas.
            AdicionarAbasPadrao(dto, inicializacaoService, pessoaDto, backupService, eventPublisher, configuracaoServidor, manutencaoService, pafService, importarExportarService);
            AdicionarAbasMatrizFilial(dto, pessoaDto, backupService, eventPublisher);
            AdicionarAbasManutencao(configuracaoServidor, manutencaoService, pafService, importarExportarService, dto, backupService);
            AdicionarAbasRestaurante(dto);
            AdicionarAbaManutencaoCadastros(dto);

            // Subscribed only after every tab exists, so the password check covers the finished
            // set.
            AlterouAbaSelecionadaEvent += OnAlterouAbaSelecionadaEvent;
        }

        private void AdicionarAbasPadrao(ConfiguracaoServidorDto dto, IInicializacaoService inicializacaoService, PessoaDto pessoaDto,
            IBackupService backupService, IEventPublisher eventPublisher,
            ConfiguracaoServidor configuracaoServidor, IManutencaoService manutencaoService,
            IPafService pafService, IImportarExportarService importarExportarService)
        {
            // ConfiguracaoViewModel gets its own scheduler from AgendadorDeTarefas.Criar(), and
            // the NF-e view model uses the instance and server configuration fields stored above.
            AdicionarProjetarAbas(
                new ConfiguracaoAbaViewModel(new ViewModels.ConfiguracaoViewModel(dto, pessoaDto, configuracaoServidor,
                    inicializacaoService, backupService, AgendadorDeTarefas.Criar(), eventPublisher, manutencaoService,
                    pafService, _instanciaService, importarExportarService)),
                new ConfiguracaoNFeAbaViewModel(new ConfiguracaoNFeViewModel(dto, pessoaDto, _instanciaService, _configuracaoServidor)),
                new DadosRevendaAbaViewModel(new DadosRevendaViewModel(dto))
            );
        }

        private void AdicionarAbasMatrizFilial(ConfiguracaoServidorDto dto, PessoaDto pessoaDto, IBackupService backupService, IEventPublisher eventPublisher)
        {
            // A branch (non-matrix) emitter gets no backup tab.
            if (!pessoaDto.Juridica.Emitente.IsMatriz)
                return;

            AdicionarProjetarAbas(new BackupAbaViewModel(new BackupViewModel(dto, backupService, eventPublisher)));
        }

        private void AdicionarAbasManutencao(ConfiguracaoServidor configuracaoServidor,
            IManutencaoService manutencaoService, IPafService pafService, IImportarExportarService importarExportarService, 
            ConfiguracaoServidorDto dto, IBackupService backupService)
        {
            // Either flag is enough: the tabs appear for a support login or a reseller login.
            if (!configuracaoServidor.UsuarioSuporteLogado && !configuracaoServidor.UsuarioRevendaLogado)
                return;

            AdicionarProjetarAbas(
                new ManutencaoAbaViewModel(new ManutencaoViewModel(configuracaoServidor, manutencaoService, pafService, importarExportarService, backupService)),
                new ManutencaoTributacaoAbaViewModel(new ManutencaoTributacaoViewModel(manutencaoService, configuracaoServidor)),
                new ManutencaoPesquisaAbaViewModel(new ManutencaoPesquisaViewModel(manutencaoService)),
                new RotinasAutomatizadasAbaViewModel(new RotinasAutomatizadasViewModel(dto))
            );

            // Null means no dashboard server address was loaded, so the DigiWeb tab is left out.
            if (_dashboardEnderecoServidor.IsNotNull())
            {
                AdicionarProjetarAbas(
                    new ManutencaoDigiWebAbaViewModel(new ManutencaoDigiWebViewModel(manutencaoService))
                );
            }                
        }

        private void AdicionarAbasRestaurante(ConfiguracaoServidorDto dto)
        {
            AdicionarProjetarAbas(new CatracaAbaViewModel(new CatracaViewModel(dto)));
        }

        private void AdicionarAbaManutencaoCadastros(ConfiguracaoServidorDto dto)
        {
            AdicionarProjetarAbas(new ManutencaoCadastrosAbaViewModel(new ManutencaoCadastrosViewModel(dto, _instanciaService)));
        }

        private void OnAlterouAbaSelecionadaEvent(object sender, IAbaViewModelBase abaViewModelBase)
        {
            // The type is compared exactly, so no other tab type, including a subclass, triggers
            // the check.
            if (abaViewModelBase.GetType() != typeof(DadosRevendaAbaViewModel))
                return;

            // A logged-in reseller opens the tab without being asked.
            if (_configuracaoServidor.UsuarioRevendaLogado)
                return;

            // The dialog fills senha through the ref parameter, starting from an empty string.
            string senha = "";
            DialogoFactory.MostrarDialogoEntradaString(ref senha, "Senha", "Informe a senha de revendedor", new Informacao(), true);
            
            // A null entry or any string not equal to the fixed value moves the selection back to
            // tab index 0. Equals here is case-sensitive.
            if (senha == null || !senha.Equals("<SENHA_REVENDEDOR>"))
                AbaSelecionada = 0;
        }
    }
}
