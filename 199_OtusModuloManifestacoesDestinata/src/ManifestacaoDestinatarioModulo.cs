/*
 * Prism module loaded only on demand, after the two modules named in its dependency attributes.
 * Prism supplies the Unity container to the constructor; Initialize then registers two views for
 * navigation.
 */
using Otus.Modulo.ManifestacoesDestinatario.Views;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ManifestacoesDestinatario
{
    [Module(ModuleName = "ManifestacaoDestinatarioModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    public class ManifestacaoDestinatarioModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ManifestacaoDestinatarioModulo(IUnityContainer container)
        {
            this._container = container;
        }
        public void Initialize()
        {
            // Each view is registered under its type name, so region navigation can resolve it by
            // that string.
            _container.RegisterTypeForNavigation<ManifestacoesDestinatarioView>(); 
            _container.RegisterTypeForNavigation<ManifestacaoDestinatarioListaView>();
        }
    }
}
