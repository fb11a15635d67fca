/*
 * Plugs the purchase-suggestion screens into a Prism application backed by Unity: Prism creates
 * the module with the shared container, then calls Initialize, which registers four views so
 * navigation requests can resolve them by name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.SugestaoCompras.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.SugestaoCompras
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup, and the listed dependency modules
    /// are loaded before it.
    /// </summary>
    [Module(ModuleName = "SugestaoCompraModulo", OnDemand = true)]
    [ModuleDependency("MarcaModulo")]
    [ModuleDependency("GrupoModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    [ModuleDependency("PessoaModulo")]
    public class SugestaoCompraModulo : IModule
    {
        private readonly IUnityContainer _container;

        public SugestaoCompraModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<SugestaoComprasView>();
            _container.RegisterTypeForNavigation<SugestaoCompraFichaView>();
            _container.RegisterTypeForNavigation<ImportacaoParcialPedidoCompraFichaView>();
            _container.RegisterTypeForNavigation<ImportacaoParcialCotacaoCompraFichaView>();
        }
    }
}
