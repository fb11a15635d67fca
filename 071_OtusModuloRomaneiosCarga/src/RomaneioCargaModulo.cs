/*
 * Prism module that Prism loads on demand, and only after MovimentacaoModulo. It registers the
 * four romaneio views with the Unity container so that navigation can resolve them.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.RomaneiosCarga.Views;

namespace Otus.Modulo.RomaneiosCarga
{
    /// <summary>
    /// Because OnDemand is true, the module catalog loads this module only when it is requested,
    /// and the dependency makes MovimentacaoModulo initialize first.
    /// </summary>
    [Module(ModuleName = "RomaneioCargaModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    public class RomaneioCargaModulo : IModule
    {
        private readonly IUnityContainer _container;
        public RomaneioCargaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
		{
			_container.RegisterTypeForNavigation<RomaneiosCargaView>();
			_container.RegisterTypeForNavigation<RomaneioCargaListaView>();
			_container.RegisterTypeForNavigation<RomaneioCargaFichaAdicionarView>();
			_container.RegisterTypeForNavigation<RomaneioCargaFichaAtualizarView>();

		}
    }
}
