/*
 * Drives the conversion configuration screen, which holds five configuration tabs: one for the
 * system and four for data sources. Confirm is enabled once the system tab and at least one source
 * tab are valid. It then combines the tabs into a configuration object, registers that object in
 * the Unity container and navigates to the message view. Create-new-base asks for confirmation and
 * runs the creation on a background task. While that task runs, a shared flag keeps PodeConfirmar
 * false.
 */
#region

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;
using TalriBex.Database.Models;
using TalriBex.Framework.Configuration.Interfaces;
using TalriBex.Framework.Systems.Interfaces.Views;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Services.Interfaces;
using TalriBex.Module.Services.Util;
using TalriBex.Module.Util;
using TalriBex.Module.ViewModels.Base;
using TalriBex.Module.ViewModels.Detalhe.DetalheConfiguracao;
using Microsoft.Practices.Unity;
using Prism.Events;
using Prism.Regions;

#endregion

namespace TalriBex.Module.ViewModels.Detalhe
{
    public class ConfiguracaoViewModel : BaseDetalheViewModel
    {
        /// <summary>
        /// The five tabs are stored as TabItem so Forms can list them. PodeConfirmar and Confirmar
        /// cast them back to their concrete view model types, which works because the constructor
        /// assigns only those types.
        /// </summary>
        private readonly TabItem _configuracaoSistemaViewModel;
        private readonly TabItem _configuracaoBancoDeDadosViewModel;
        private readonly TabItem _configuracaoSqlServerViewModel;
        private readonly TabItem _configuracaoArquivosViewModel;
        private readonly TabItem _configuracaoArquivosDbfViewModel;
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;
        private readonly IConfiguracaoService _configuracaoService;
        private readonly IDialogoPerguntaService _dialogoPerguntaService;

        #region Propriedades Context

        private IEnumerable<TabItem> _forms;

        /// <summary>
        /// Always Collapsed, so the loader is hidden when the constructor pushes it.
        /// </summary>
        private Visibility MostrarLoader => Visibility.Collapsed;

        /// <summary>
        /// Builds a new array on each read. The button and its shortcut in Atalhos share one
        /// command object, so they enable and disable together.
        /// </summary>
        private IEnumerable<Botao> Botoes
        {
            get
            {
                return new[]
                       {
                           new Botao(TipoBotao.TextoBotaoCriarBaseNova, TipoBotao.CriarBaseNova, TipoBotao.ToolTipCriarBaseNova, CriarBaseNovaCommand),
                           new Botao(TipoBotao.TextoBotaoConfirmar, TipoBotao.Confirmar, TipoBotao.ToolTipConfirmar, ConfirmarCommand)
                       };
            }
        }

        private IEnumerable<Atalho> Atalhos
        {
            get
            {
                return new[]
                       {
                           new Atalho(TipoBotao.AtalhoCriarBaseNova, CriarBaseNovaCommand),
                           new Atalho(TipoBotao.AtalhoConfirmar, ConfirmarCommand)
                       };
            }
        }

        public IEnumerable<TabItem> Forms
        {
            get { return _forms; }
            set { _forms = value; }
        }

        /// <summary>
        /// Set from the background task in CriarBaseNova and read by PodeConfirmar. It is false
        /// while a new base is being created and true otherwise.
        /// </summary>
        private bool _processoCriarBaseNovaOk = true;
        public ICommand ConfirmarCommand { get; set; }

        public ICommand CriarBaseNovaCommand { get; set; }
        #endregion

        public ConfiguracaoViewModel(ConfiguracaoSistemaViewModel configuracaoSistemaViewModel, ConfiguracaoBancoDeDadosViewModel configuracaoBancoDeDadosViewModel,
                                     ConfiguracaoSqlServerViewModel configuracaoSqlServerViewModel,
                                     ConfiguracaoArquivosViewModel configuracaoArquivosViewModel, ConfiguracaoArquivosDbfViewModel configuracaoArquivosDbfViewModel,
                                     IUnityContainer container,
                                     IEventAggregator eventAggregator, IRegionManager regionManager, IConfiguracaoService configuracaoService, IDialogoPerguntaService dialogoPerguntaService)
            : base(container, eventAggregator, regionManager)
        {
            _configuracaoSistemaViewModel = configuracaoSistemaViewModel;
            _configuracaoBancoDeDadosViewModel = configuracaoBancoDeDadosViewModel;
            _configuracaoSqlServerViewModel = configuracaoSqlServerViewModel;
            _configuracaoArquivosViewModel = configuracaoArquivosViewModel;
            _configuracaoArquivosDbfViewModel = configuracaoArquivosDbfViewModel;
            _container = container;
            _eventAggregator = eventAggregator;
            _configuracaoService = configuracaoService;
            _dialogoPerguntaService = dialogoPerguntaService;

            // The commands must exist before Botoes and Atalhos are read on the next lines,
            // because both capture the current command references.
            AssinarComandos();
            AtualizarContextTitulo("Conversão - Configuração");
            AtualizaContextBotoes(Botoes);
            AtualizarContextAtalhos(Atalhos);
            AtualizarContextLoader(MostrarLoader);
            AtualizarContextForms();
        }

        #region Métodos Privados

        private void AssinarComandos()
        {
            CriarBaseNovaCommand = new DelegateCommand(CriarBaseNova, _processoCriarBaseNovaOk);
            ConfirmarCommand = new DelegateCommand(Confirmar, PodeConfirmar);
        }

        private void AtualizarContextForms()
        {
            // The tabs appear in this order, with the SQL Server tab after the DBF tab rather than
            // in constructor order. Forms is filled once, in the constructor, and raises no
            // property-changed notification.
            Forms = new[]
                    {
                        _configuracaoSistemaViewModel,
                        _configuracaoBancoDeDadosViewModel,
                        _configuracaoArquivosViewModel,
                        _configuracaoArquivosDbfViewModel,
                        _configuracaoSqlServerViewModel
                    };
        }

        private bool PodeConfirmar()
        {
            var viewSistema = (ConfiguracaoSistemaViewModel)_configuracaoSistemaViewModel;
            var viewDb = (ConfiguracaoBancoDeDadosViewModel)_configuracaoBancoDeDadosViewModel;
            var viewArquivo = (ConfiguracaoArquivosViewModel)_configuracaoArquivosViewModel;
            var viewArquivoDbf = (ConfiguracaoArquivosDbfViewModel)_configuracaoArquivosDbfViewModel;
            var viewSqlServer = (ConfiguracaoSqlServerViewModel)_configuracaoSqlServerViewModel;

            // The system tab is required, and any one of the four source tabs is enough. Example:
            // with the system tab valid and only the DBF tab valid, this returns true while no
            // creation is running. With the system tab invalid it returns false whatever the
            // sources are.
            if (viewSistema.IsValid && (viewDb.IsValid || viewArquivo.IsValid || viewArquivoDbf.IsValid || viewSqlServer.IsValid))
            {
                return _processoCriarBaseNovaOk;
            }

            return false;
        }

        private void CriarBaseNova()
        {
            // The creation work is passed as the action of a confirmation question, so this method
            // does not run it directly.
            _dialogoPerguntaService.RegistrarPergunta("Deseja realmente criar uma base de dados nova? Atenção: O conteúdo atual da pasta será excluído.",
                () =>
                {
                    Navegar("AguardandoView", null, "AreaDialogo");

                    // Creation runs off the UI thread. The flag is cleared before the call and set
                    // after it, so PodeConfirmar reports false for the whole run. If CriarBaseNova
                    // throws, the reset line is skipped and the flag stays false.
                    Task.Factory.StartNew(() =>
                                          {
                                              _processoCriarBaseNovaOk = false;
                                              var conversorUtilService = new ConversorUtilService();
                                              conversorUtilService.CriarBaseNova();
                                              _processoCriarBaseNovaOk = true;
                                          }).ContinueWith(delegate
                                                          {
                                                              // The continuation runs on the synchronization
                                                              // context captured inside the confirmation action,
                                                              // so it can touch the main window and raise
                                                              // CanExecuteChanged on Confirm. With
                                                              // TaskContinuationOptions.None it runs whether the
                                                              // task completed or faulted.
                                                              Application.Current.MainWindow?.Focus();
                                                              ((DelegateCommand)ConfirmarCommand).RaiseCanExecuteChanged();
                                                              _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
                                                              _eventAggregator.GetEvent<AguardandoEvent>().Publish();
                                                          }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                });
        }

        private void Confirmar()
        {
            var viewSistema = (ConfiguracaoSistemaViewModel)_configuracaoSistemaViewModel;
            var viewDb = (ConfiguracaoBancoDeDadosViewModel)_configuracaoBancoDeDadosViewModel;
            var viewArquivo = (ConfiguracaoArquivosViewModel)_configuracaoArquivosViewModel;
            var viewArquivoDbf = (ConfiguracaoArquivosDbfViewModel)_configuracaoArquivosDbfViewModel;
            var viewSqlServer = (ConfiguracaoSqlServerViewModel)_configuracaoSqlServerViewModel;

            // Each tab is cast to its configuration interface, and the service combines the five
            // into one configuration object.
            var configuracao = _configuracaoService.ObterConfiguracao((IConfiguracaoSistema)viewSistema, (IConfiguracaoBancoDeDados)viewDb, (IConfiguracaoArquivos)viewArquivo,
                                                                      (IConfiguracaoArquivosDbf)viewArquivoDbf, (IConfiguracaoSqlServer)viewSqlServer);
            // Registers the selected system's NavegacaoPersonalizada string under that name, then
            // registers the configuration by its own type. Both are registered before navigating,
            // so anything resolved from the container afterwards receives these instances.
            // SistemaSelecionado must be set, or this line throws.
            _container.RegisterInstance(typeof(string), "NavegacaoPersonalizada", viewSistema.SistemaSelecionado.NavegacaoPersonalizada);
            _container.RegisterInstance(configuracao);

            Navegar("MensagemView", null, "AreaTrabalhoModulo");
        }

        /// <summary>
        /// Empty override: arriving at this view changes no state.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        #endregion
    }
}
