/*
 * Defines a Prism module that registers view models and navigable views in the Unity container,
 * then sends two shell regions to their starting views. Prism builds ConversorModulo with the
 * container and region manager injected, then calls Initialize, which registers before it
 * navigates. View and region names are plain strings shared with the views' navigation and the
 * shell's region definitions, so renaming one side must be matched on the other.
 */
using TalriBex.Module.Views;
using TalriBex.Module.Views.Detalhe;
using TalriBex.Module.Views.Dbf;
using TalriBex.Module.Views.Base;
using TalriBex.Module.Views.XmlDfe;

using TalriBex.Module.ViewModels.Dbf;
using TalriBex.Module.ViewModels.Detalhe.DetalheConfiguracao;
using TalriBex.Module.ViewModels.XmlDfe;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace TalriBex.Module {
    /// <summary>
    /// OnDemand = false makes Prism load and initialize the module with the catalog at startup,
    /// rather than waiting for an explicit load request.
    /// </summary>
    [Prism.Modularity.ModuleAttribute(ModuleName = "ConversorModulo", OnDemand = false)]
    public class ConversorModulo : IModule {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Unity supplies both dependencies when Prism resolves the module; they are only used once
        /// Initialize runs.
        /// </summary>
        public ConversorModulo(IUnityContainer container, IRegionManager regionManager) {
            _container = container;
            _regionManager = regionManager;

        }

        public void Initialize() {
            // Registration has to come first, because the RequestNavigate calls in AtivarVisao
            // resolve ConversaoView and ConfiguracaoView from the container by name.
            RegistrarVisoes();
            AtivarVisao();
        }

        /// <summary>
        /// Registra a view e view model na memória 
        /// </summary>
        private void RegistrarVisoes() {
            // VIEW MODELS

            //BASE
            _container.RegisterType(typeof(object), typeof(ConfiguracaoSistemaViewModel), new ContainerControlledLifetimeManager());
            // With ContainerControlledLifetimeManager, the container keeps a single instance of
            // each view model registered here, so repeated resolves share that instance and its
            // state.
            _container.RegisterType(typeof(object), typeof(ConfiguracaoBancoDeDadosViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(ConfiguracaoSqlServerViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(ConfiguracaoArquivosViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(ConfiguracaoArquivosDbfViewModel), new ContainerControlledLifetimeManager());

            //XML
            _container.RegisterType(typeof(object), typeof(ProdutoServicoViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoProdutoFornecedorViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(PagamentoRecebimentoViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoCfopViewModel), new ContainerControlledLifetimeManager());

            //DBF
            _container.RegisterType(typeof(object), typeof(RelacaoClienteDbfViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoFornecedorDbfViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoTransportadoraDbfViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoUnidadeDeMedidaDbfViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoTributacaoEstadualDbfViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoGrupoDbfViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoMarcaDbfViewModel), new ContainerControlledLifetimeManager());
            _container.RegisterType(typeof(object), typeof(RelacaoProdutoEServicoDbfViewModel), new ContainerControlledLifetimeManager());

            // VIEWS
            _container.RegisterTypeForNavigation<ConversaoView>("ConversaoView");
            // Each view is registered for navigation under the given string, and RequestNavigate
            // finds a view only through that exact string.
            _container.RegisterTypeForNavigation<ConfiguracaoView>("ConfiguracaoView");
            _container.RegisterTypeForNavigation<MensagemView>("MensagemView");
            _container.RegisterTypeForNavigation<AguardandoView>("AguardandoView");
            _container.RegisterTypeForNavigation<DialogoPerguntaView>("DialogoPerguntaView");
            _container.RegisterTypeForNavigation<DialogoAvisoView>("DialogoAvisoView");
            _container.RegisterTypeForNavigation<RelacaoView>("RelacaoView");
            _container.RegisterTypeForNavigation<RelacaoDbfView>("RelacaoDbfView");
        }

        /// <summary>
        /// Ativa a visão no container
        /// </summary>
        private void AtivarVisao() {
            // Regions is indexed by name, so AreaTrabalho and AreaTrabalhoModulo must already
            // exist in the shell when Initialize runs, or the lookup throws.
            _regionManager.Regions["AreaTrabalho"].RequestNavigate("ConversaoView");
            _regionManager.Regions["AreaTrabalhoModulo"].RequestNavigate("ConfiguracaoView");
        }
    }
}
