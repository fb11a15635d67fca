/*
 * Declares a Prism module that loads only on demand and depends on the module named
 * "MovimentacaoModulo". Unity injects the container through the constructor, and Initialize
 * registers the four return views for region navigation by type name.
 */
using Prism.Modularity;
using Microsoft.Practices.Unity;
using Prism.Unity;
using Otus.Modulo.Devolucoes.Views;

namespace Otus.Modulo.Devolucoes
{
    [Module(ModuleName = "DevolucaoModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    public class DevolucaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public DevolucaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<DevolucoesView>();
            _container.RegisterTypeForNavigation<DevolucaoListaView>();
            _container.RegisterTypeForNavigation<DevolucaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<DevolucaoFichaAtualizarView>();
        }
    }
}
