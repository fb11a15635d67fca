/*
 * Registers this module's three views with the Unity container so Prism navigation can resolve
 * them. Prism loads the module only on demand, and loads the four listed modules before it.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.RelacoesProdutoFornecedor.Views;
using Otus.Modulo.RelacoesProdutoFornecedor.Views.RelacaoProdutoFornecedorFichaViewDetalhes;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.RelacoesProdutoFornecedor
{
    [Module(ModuleName = "RelacaoProdutoFornecedorModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("FatorConversaoModulo")]
    [ModuleDependency("ObjetoValorModulo")]
    public class RelacaoProdutoFornecedorModulo : IModule
    {
        private readonly IUnityContainer _container;
        public RelacaoProdutoFornecedorModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism calls this when it loads the module. Each call registers a view under a navigation
        /// key taken from its type name, so a view left out here cannot be navigated to.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<RelacoesProdutoFornecedorView>();
            _container.RegisterTypeForNavigation<RelacaoProdutoFornecedorListaView>();
            _container.RegisterTypeForNavigation<RelacaoProdutoFornecedorFichaAtualizarView>();
        }
    }
}
