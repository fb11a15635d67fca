/*
 * Registers the micro-terminal screen and its view models in the Unity container, then navigates
 * the work region to that screen when Prism initialises the module. The region manager is resolved
 * once in the constructor. Initialize must register the types before navigating, because
 * navigation resolves the view by its registered name.
 */
namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal
{
    using MelriRa.Other.MicroTerminalService.Infraestrutura;
    using MelriRa.Other.MicroTerminalService.Infraestrutura.Types;
    using MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.Views;
    using MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels;
    using MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis;
    using Microsoft.Practices.Unity;
    using Prism.Modularity;
    using Prism.Regions;

    public class MicroTerminalModule : IModule
    {
        private readonly IUnityContainer _container;
        private IRegionManager _regionManager;

        public MicroTerminalModule(IUnityContainer container)
        {
            _container = container;
            ResolverTipos();
        }

        private void ResolverTipos()
        {
            _regionManager = _container.Resolve<IRegionManager>();
        }

        public void Initialize()
        {
            Registrar();
            AtivarVisao();
        }

        private void Registrar()
        {
            // Registered as object under a name so that region navigation can resolve the view
            // from the string key used in AtivarVisao; the two strings must match.
            _container.RegisterType<object, MicroTerminalServiceView>("MicroTerminalServiceView");
            // ContainerControlledLifetimeManager makes each of these a single container-wide
            // instance. The main view model, the panels and the form therefore share one object of
            // each type, such as the PainelConfiguracao whose form GravarCommand checks.
            _container.RegisterType<SeletorMicroTerminal>(new ContainerControlledLifetimeManager());
            _container.RegisterType<PainelInicial>(new ContainerControlledLifetimeManager());
            _container.RegisterType<PainelConfiguracao>(new ContainerControlledLifetimeManager());

            _container.RegisterType<ConfiguracaoFormulario>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ConfiguracaoServidorAbaViewModel>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ConfiguracaoServidorViewModel>(new ContainerControlledLifetimeManager());
            _container.RegisterType<TerminaisAbaViewModel>(new ContainerControlledLifetimeManager());
        }

        private void AtivarVisao()
        {
            _regionManager.Regions[NomeDasRegioes.RegiaoTrabalho].RequestNavigate("MicroTerminalServiceView");
        }
    }
}
