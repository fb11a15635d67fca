/*
 * Registers the module's four views in the Unity container so Prism region navigation can reach
 * them by view name. The Module attribute marks the module as on-demand, so Initialize runs only
 * when something asks for the module. The ModuleDependency attribute makes Prism load the module
 * named "ConhecimentoTransporteEletronicoModulo" first.
 */
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.Views;

namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico
{
    [Module(ModuleName = "RomaneioConhecimentoTransporteEletronicoModulo", OnDemand = true)]
    [ModuleDependency("ConhecimentoTransporteEletronicoModulo")]
    public class RomaneioConhecimentoTransporteEletronicoModulo : IModule
    {
        /// <summary>
        /// Unity supplies this container through the constructor, and Initialize registers into it
        /// later.
        /// </summary>
        private readonly IUnityContainer _container;

        public RomaneioConhecimentoTransporteEletronicoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<RomaneiosConhecimentoTransporteEletronicoView>();
            _container.RegisterTypeForNavigation<RomaneioConhecimentoTransporteEletronicoListaView>();
            _container.RegisterTypeForNavigation<RomaneioConhecimentoTransporteEletronicoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<RomaneioConhecimentoTransporteEletronicoFichaAtualizarView>();
        }
    }
}
