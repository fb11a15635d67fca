/*
 * Prism module, loaded on demand after the module named RecebimentoModulo; Initialize registers
 * the list and form views for PBM transactions in the Unity container so region navigation can
 * resolve them by name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.TransacoesPbm.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.TransacoesPbm
{
    [Module(ModuleName = "TransacaoPbmModulo", OnDemand = true)]
    [ModuleDependency("RecebimentoModulo")]
    public class TransacaoPbmModulo : IModule
    {
        private readonly IUnityContainer _container;
        public TransacaoPbmModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<TransacoesPbmView>();
            _container.RegisterTypeForNavigation<TransacaoPbmFichaView>();
        }
    }
}
