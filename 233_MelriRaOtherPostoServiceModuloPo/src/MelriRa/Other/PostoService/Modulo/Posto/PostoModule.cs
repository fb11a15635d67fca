/*
 * Prism module that gets the region manager from the Unity container when constructed. On
 * Initialize it registers the posto view by name and several panels and view models as shared
 * instances, then navigates the work region to that view.
 */
using MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis;
using MelriRa.Other.PostoService.Modulo.Posto.Views;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Regions;

namespace MelriRa.Other.PostoService.Modulo.Posto
{
    public class PostoModule : IModule
    {
        private readonly IUnityContainer _container;
        private IRegionManager _regionManager;

        public PostoModule(IUnityContainer container)
        {
            _container = container;
            ResolverTipos();
        }

        private void ResolverTipos()
        {
            // Resolved in the constructor, so the region manager is ready before Initialize runs
            // any registration or navigation.
            _regionManager = _container.Resolve<IRegionManager>();
        }

        public void Initialize()
        {
            // Registrar must run first, because AtivarVisao navigates by the name
            // "PostoServiceView" that Registrar registers.
            Registrar();
            AtivarVisao();
        }

        private void Registrar()
        {
            _container.RegisterType<object, PostoServiceView>(
                "PostoServiceView");

            // ContainerControlledLifetimeManager keeps one instance per container, so every
            // Resolve of these types returns the same object.
            _container.RegisterType<SeletorPosto>(
                new ContainerControlledLifetimeManager());

            _container.RegisterType<PainelInicial>(
                new ContainerControlledLifetimeManager());

            _container.RegisterType<ConfiguracaoFormulario>(
                new ContainerControlledLifetimeManager());

            _container.RegisterType<ConfiguracaoAbaViewModel>(
                new ContainerControlledLifetimeManager());

            _container.RegisterType<FrentistaAbaViewModel>(
                new ContainerControlledLifetimeManager());
        }

        private void AtivarVisao()
        {
            _regionManager.Regions[Infraestrutura.Types.NomeDasRegioes.RegiaoTrabalho]
                .RequestNavigate("PostoServiceView");
        }
    }
}
