/*
 * Prism module, loaded on demand after PessoaModulo and PagamentoModulo, that registers the
 * commission list view and the commission detail view with the Unity container so that region
 * navigation can resolve them by name.
 */
using Otus.Modulo.Comissoes.Views;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;

namespace Otus.Modulo.Comissoes
{
    [Module(ModuleName = "ComissaoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("PagamentoModulo")]
    public class ComissaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ComissaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ComissoesView>();
            _container.RegisterTypeForNavigation<ComissaoFichaView>();
        }
    }
}
