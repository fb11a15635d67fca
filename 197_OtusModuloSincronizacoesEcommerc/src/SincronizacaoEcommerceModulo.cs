/*
 * Prism module that is loaded on demand and depends on the TabelaPrecoModulo and
 * ProdutoServicoModulo modules. Prism constructs it with the shared Unity container. Its
 * Initialize step then registers this module's views so region navigation can resolve them.
 */
using Otus.Modulo.SincronizacoesEcommerce.Views;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;

namespace Otus.Modulo.SincronizacoesEcommerce
{
    [Module(ModuleName = "SincronizacaoEcommerceModulo", OnDemand = true)]
    [ModuleDependency("TabelaPrecoModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    public class SincronizacaoEcommerceModulo : IModule
    {
        private readonly IUnityContainer _container;

        public SincronizacaoEcommerceModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // RegisterTypeForNavigation keys each view by its class name by default, so navigation
            // requests must use these exact type names.
            _container.RegisterTypeForNavigation<SincronizacoesEcommerceView>();
            _container.RegisterTypeForNavigation<ProdutoEcommerceFichaView>();
            _container.RegisterTypeForNavigation<SincronizacaoEcommerceFichaAdicionarView>();
            _container.RegisterTypeForNavigation<SincronizacaoEcommerceFichaAtualizarView>();
            _container.RegisterTypeForNavigation<SincronizacaoEcommerceListaView>();
            _container.RegisterTypeForNavigation<SincronizacaoQuantidadeEcommerceFichaView>();
        }
    }
}
