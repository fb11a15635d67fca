/*
 * A Prism module that loads on demand and depends on the module named "MovimentacaoModulo". It
 * takes the Unity container through its constructor and keeps it until Prism calls Initialize.
 * Initialize then registers five delivery-control views for region navigation, so other code can
 * navigate to them by name.
 */
using Otus.Modulo.ControlesEntrega.Views;
using Prism.Modularity;
using Prism.Regions;
using Microsoft.Practices.Unity;
using Prism.Unity;

namespace Otus.Modulo.ControlesEntrega
{
    /// <summary>
    /// OnDemand keeps this module from loading at startup, and ModuleDependency makes Prism load
    /// MovimentacaoModulo before it.
    /// </summary>
    [Module(ModuleName = "ControleEntregaModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    public class ControleEntregaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ControleEntregaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            Prism.Unity.UnityExtensions.RegisterTypeForNavigation<ControlesEntregaView>(_container);
            Prism.Unity.UnityExtensions.RegisterTypeForNavigation<ControleEntregaListaView>(_container);
            Prism.Unity.UnityExtensions.RegisterTypeForNavigation<ControleEntregaFichaAdicionarView>(_container);
            Prism.Unity.UnityExtensions.RegisterTypeForNavigation<ControleEntregaFichaAtualizarView>(_container);
            Prism.Unity.UnityExtensions.RegisterTypeForNavigation<RegistroEntregaFichaView>(_container);
        }
    }
}
