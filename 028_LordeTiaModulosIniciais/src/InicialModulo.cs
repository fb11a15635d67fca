/*
 * A Prism module whose Initialize registers IniciaisView for navigation in the Unity container and
 * then navigates the "RegiaoTrabalho" region to it by its type name, passing a "Cor" parameter
 * built from a hex color string.
 */
using LordeTia.Modulos.Iniciais.Views;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace LordeTia.Modulos.Iniciais
{
    public class InicialModulo : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public InicialModulo(IUnityContainer container,IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<IniciaisView>();
            _regionManager.RequestNavigate("RegiaoTrabalho", typeof(IniciaisView).Name, new NavigationParameters { { "Cor", new LordeTia.Infraestrutura.Models.Formularios.Cor("#355ea8") } });
        }
    }
}
