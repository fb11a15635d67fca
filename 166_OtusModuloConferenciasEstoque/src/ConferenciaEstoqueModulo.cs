/*
 * Prism module that is loaded only on request, after the module named MovimentacaoModulo. Its
 * Initialize registers the stock-count views and the shared serial, lot and grid views with the
 * injected Unity container for navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Views.Estoques.Grades;
using Otus.Infraestrutura.Views.Estoques.Lotes;
using Otus.Infraestrutura.Views.Estoques.Seriais;
using Otus.Modulo.ConferenciasEstoque.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ConferenciasEstoque
{
    /// <summary>
    /// OnDemand keeps this module out of startup loading, so Initialize runs only when something
    /// asks for it by this name.
    /// </summary>
    [Module(ModuleName = "ConferenciaEstoqueModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    public class ConferenciaEstoqueModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ConferenciaEstoqueModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ConferenciasEstoqueView>();
            _container.RegisterTypeForNavigation<ConferenciaEstoqueListaView>();
            _container.RegisterTypeForNavigation<ConferenciaEstoqueFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ConferenciaEstoqueFichaAtualizarView>();

            // The shared infrastructure views are registered here too, so navigation from this
            // module's screens can resolve them.
            _container.RegisterTypeForNavigation<SerialListaView>();
            _container.RegisterTypeForNavigation<LoteFichaView>();
            _container.RegisterTypeForNavigation<GradeFichaView>();
            _container.RegisterTypeForNavigation<SerialFichaView>();
        }
    }
}
