/*
 * Plugs the authentication module into the Prism/Unity application. On initialization it registers
 * the authentication, lock and password-change screens for region navigation, then the
 * authentication, session and navigation services. It then resolves the authentication service,
 * runs its Inicializar, and publishes a service instance to the static DadosSistema so other code
 * can reach it.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Autenticacoes.Services;
using Otus.Modulo.Autenticacoes.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Autenticacoes
{
    /// <summary>
    /// Prism loads the modules named in ModuleDependency before this one, so the server address,
    /// menu and initial modules are ready when Initialize runs.
    /// </summary>
    [Module(ModuleName = "AutenticacaoModulo")]
    [ModuleDependency("EnderecoServidorModulo")]
    [ModuleDependency("MenuModulo")]
    [ModuleDependency("InicialModulo")]
    public class AutenticacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Prism's Unity bootstrapper supplies the container when it creates the module.
        /// </summary>
        public AutenticacaoModulo(IUnityContainer container)
        {

            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<AutenticacoesView>();
            _container.RegisterTypeForNavigation<PreAutenticacaoView>();
            _container.RegisterTypeForNavigation<PrimeiroAcessoView>();
            _container.RegisterTypeForNavigation<AutenticacaoView>();

            _container.RegisterTypeForNavigation<BloqueioView>();
            _container.RegisterTypeForNavigation<AlterarSenhaView>();

            // Registered without a lifetime manager, so Unity builds a new AutenticacaoService on
            // each Resolve; ISessaoService below is one shared instance per container.
            _container.RegisterType<IAutenticacaoService, AutenticacaoService>();
            _container.RegisterType<ISessaoService, SessaoService>(new ContainerControlledLifetimeManager());
            // The factory runs on every resolve of ISessao, returning whatever session the
            // authentication service's Instancia holds at that moment.
            _container.RegisterType<ISessao>(new InjectionFactory(container => container.Resolve<IAutenticacaoService>().Instancia.Sessao));
            // These three are named registrations of the same class, so consumers must resolve
            // them by name, and the pre-authentication one uses the "p" prefix.
            _container.RegisterType<INavegacaoBloqueioService, AutenticacaoNavegacaoService>(typeof(AutenticacaoNavegacaoService).Name);
            _container.RegisterType<INavegacaoAlterarSenhaService, AutenticacaoNavegacaoService>(typeof(AutenticacaoNavegacaoService).Name);
            _container.RegisterType<INavegacaoPreAutenticacaoService, AutenticacaoNavegacaoService>($"p{typeof(AutenticacaoNavegacaoService).Name}");

            var autenticacaoService = _container.Resolve<IAutenticacaoService>();

            autenticacaoService.Inicializar();

            // Comes after Inicializar, so the service handed to DadosSistema is supplied only once
            // initialization has run.
            Infraestrutura.Models.DadosSistema.SetarAutenticacaoService(_container.Resolve<IAutenticacaoService>());
        }
    }
}
