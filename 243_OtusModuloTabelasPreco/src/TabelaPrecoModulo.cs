/*
 * Registers this price-table module's screens with Prism navigation so they can be opened by type
 * name. The attributes make the module load only when requested, and only after
 * "ProdutoServicoModulo". Initialize is the only step, and it just registers the views in the
 * Unity container.
 */
using Otus.Modulo.TabelasPreco.Views;
using Otus.Modulo.TabelasPreco.Views.TabelaPrecoViewDetalhes;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.TabelasPreco
{
    [Module(ModuleName = nameof(TabelaPrecoModulo), OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    public class TabelaPrecoModulo : IModule
    {
        /// <summary>
        /// Unity container received by constructor injection and used only in Initialize to
        /// register views.
        /// </summary>
        private readonly Microsoft.Practices.Unity.IUnityContainer _container;

        public TabelaPrecoModulo(Microsoft.Practices.Unity.IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<TabelasPrecoView>();
            _container.RegisterTypeForNavigation<TabelaPrecoListaView>();

            _container.RegisterTypeForNavigation<TabelaPrecoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TabelaPrecoFichaAtualizarView>();
        } 
    }
}
