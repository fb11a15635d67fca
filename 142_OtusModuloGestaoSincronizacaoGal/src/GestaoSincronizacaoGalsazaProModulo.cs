/*
 * Registers this module's two views for Prism navigation with the Unity container when the module
 * is loaded, which happens on demand rather than at startup.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GestaoSincronizacaoGalsazaPro.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro
{
    [Module(ModuleName = "GestaoSincronizacaoGalsazaProModulo", OnDemand = true)]
    public class GestaoSincronizacaoGalsazaProModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GestaoSincronizacaoGalsazaProModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// The list view and the record view must both be registered here, or navigation to either
        /// one by name cannot resolve it.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<GestaoSincronizacoesGalsazaProView>();
            _container.RegisterTypeForNavigation<GestaoSincronizacaoGalsazaProFichaView>();
        }
    }
}
