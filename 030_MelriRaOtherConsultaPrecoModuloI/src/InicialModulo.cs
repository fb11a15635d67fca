/*
 * Prism module that registers the initial view and three view models in the Unity container, then
 * asks the work region to show that view. Registration happens first because navigation resolves
 * the "InicialView" name from the container.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Regions;
using MelriRa.Other.ConsultaPreco.Infraestrutura.Types;
using MelriRa.Other.ConsultaPreco.Modulo.Iniciais.Views;

namespace MelriRa.Other.ConsultaPreco.Modulo.Iniciais
{
    public class InicialModulo : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public InicialModulo(IRegionManager regionManager, IUnityContainer container)
        {
            _regionManager = regionManager;
            _container = container;
        }

        public void Initialize()
        {
            Registrar();
            _regionManager.Regions[NomeDasRegioes.RegiaoTrabalho].RequestNavigate("InicialView");
        }

        private void Registrar()
        {
            // The view is registered as object under the name "InicialView", which is the name
            // RequestNavigate uses in Initialize.
            _container.RegisterType<object, InicialView>("InicialView");

            // ContainerControlledLifetimeManager keeps one instance per container, so every
            // resolve of these view models returns the same object.
            _container.RegisterType<ViewModels.ProdutoViewModel>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ViewModels.ImagensViewModel>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ViewModels.ConfiguracoesViewModel>(new ContainerControlledLifetimeManager());
        }
    }
}
