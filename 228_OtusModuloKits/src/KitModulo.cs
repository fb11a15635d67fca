/*
 * Registers the kit screens with the Unity container for navigation when Prism loads this module,
 * which loads on demand and after its declared dependency.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Unity;
using System.Windows;
using Otus.Modulo.Kits.Views;

namespace Otus.Modulo.Kits
{
    [Module(ModuleName = "KitModulo", OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    public class KitModulo : IModule
    {
        private readonly IUnityContainer _container;

        public KitModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // The list and record screens later navigate to these views by their type names, such
            // as "KitFichaAdicionarView".
            _container.RegisterTypeForNavigation<KitsView>();
            _container.RegisterTypeForNavigation<KitListaView>();
            _container.RegisterTypeForNavigation<KitFichaAdicionarView>();
            _container.RegisterTypeForNavigation<KitFichaAtualizarView>();
        }

    }
}
