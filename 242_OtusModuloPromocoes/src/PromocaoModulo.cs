/*
 * Registers the promotion screens with Prism's Unity container when the module loads; the module
 * is loaded on demand, and only after the two modules it names as dependencies.
 */
using Otus.Infraestrutura;
using Otus.Modulo.Promocoes.Views;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Modulo.Promocoes.Views.PromocaoFichaViewDetalhes;

namespace Otus.Modulo.Promocoes
{
    [Module(ModuleName = "PromocaoModulo", OnDemand = true)]
    [ModuleDependency("MarcaModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    public class PromocaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public PromocaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered for region navigation so it can be requested by name.
            _container.RegisterTypeForNavigation<PromocoesView>();
            _container.RegisterTypeForNavigation<PromocaoListaView>();
            _container.RegisterTypeForNavigation<PromocaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PromocaoFichaAtualizarView>();
        }
    }
}
