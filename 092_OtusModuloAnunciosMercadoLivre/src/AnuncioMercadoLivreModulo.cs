/*
 * Defines a Prism module that is loaded only on demand, after three named modules. When Prism
 * calls Initialize, it registers five views with the Unity container, so navigation can resolve
 * them by name. The container comes in through the constructor and is kept for that later call.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.AnunciosMercadoLivre.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.AnunciosMercadoLivre
{
    /// <summary>
    /// With OnDemand set, Prism does not initialize the module at startup. Each ModuleDependency
    /// makes the named module initialize first.
    /// </summary>
    [Module(ModuleName = "AnuncioMercadoLivreModulo", OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("TabelaPrecoModulo")]
    [ModuleDependency("MercadoLivreModulo")]
    public class AnuncioMercadoLivreModulo : IModule
    {
        private readonly IUnityContainer _container;

        public AnuncioMercadoLivreModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Without this registration, navigating to a view's name cannot resolve the view from
            // the container.
            _container.RegisterTypeForNavigation<AnunciosMercadoLivreView>();
            _container.RegisterTypeForNavigation<AnuncioMercadoLivreListaView>();
            _container.RegisterTypeForNavigation<AnuncioMercadoLivreFichaAtualizarView>();
            _container.RegisterTypeForNavigation<AnuncioMercadoLivreFichaAdicionarView>();
            _container.RegisterTypeForNavigation<AnuncioMercadoLivreImportarFichaView>();
        }
    }
}
