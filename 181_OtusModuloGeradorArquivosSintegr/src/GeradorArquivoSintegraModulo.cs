/*
 * Prism module that the catalog loads on demand rather than at startup. Its Initialize registers
 * the Sintegra list view and the Sintegra ficha view with the Unity container for region
 * navigation.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GeradorArquivosSintegra
{
    [Module(ModuleName = "GeradorArquivoSintegraModulo", OnDemand = true)]
    public class GeradorArquivoSintegraModulo : IModule
    {
        private readonly IUnityContainer _container;
        public GeradorArquivoSintegraModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // RegisterTypeForNavigation registers each view under its type name, which region
            // navigation requests then use to resolve it.
            _container.RegisterTypeForNavigation<Views.GeradorArquivosSintegraView>();
            _container.RegisterTypeForNavigation<Views.GeradorArquivoSintegraFichaView>();
        }
    }
}
