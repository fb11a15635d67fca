/*
 * Prism module loaded only on demand. Its Unity container arrives through the constructor, and
 * Initialize registers the views GestaoArquivosPafEcfView and GestaoArquivoPafEcfFichaView so
 * region navigation can resolve them by type.
 */
using Otus.Modulo.GestaoArquivosPafEcf.Views;
using Prism.Modularity;
using Microsoft.Practices.Unity;
using Prism.Unity;

namespace Otus.Modulo.GestaoArquivosPafEcf
{
    [Module(ModuleName = "GestaoArquivoPafEcfModulo", OnDemand = true)]
    public class GestaoArquivoPafEcfModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GestaoArquivoPafEcfModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            //regiões
            this._container.RegisterTypeForNavigation<GestaoArquivosPafEcfView>();
            this._container.RegisterTypeForNavigation<GestaoArquivoPafEcfFichaView>();
        }
    }
}
