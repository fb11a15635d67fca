/*
 * Registers the four production-phase views with Unity when Prism loads this module, which loads
 * only on demand. Each view is registered under its type name so navigation can find it, and the
 * shell and list view models use those same names.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Microsoft.Practices.Unity;
using Otus.Modulo.FasesProducao.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.FasesProducao
{
    [Module(ModuleName = "FaseProducaoModulo", OnDemand = true)]
    public class FaseProducaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Prism injects the container, and Initialize uses it later.
        /// </summary>
        public FaseProducaoModulo(IUnityContainer container) 
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<FasesProducaoView>();
            _container.RegisterTypeForNavigation<FaseProducaoListaView>();
            _container.RegisterTypeForNavigation<FaseProducaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<FaseProducaoFichaAtualizarView>();
        }
    }
}
