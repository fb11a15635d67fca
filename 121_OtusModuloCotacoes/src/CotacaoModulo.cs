/*
 * Prism module, loaded only on demand and after PessoaModulo and ProdutoServicoModulo, that
 * registers the four quotation views in the Unity container so region navigation can resolve them.
 */
using Otus.Modulo.Cotacoes.Views;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Cotacoes
{
    [Module(ModuleName = "CotacaoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    public class CotacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public CotacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // None of these views can be navigated to until Prism has loaded this module and
            // called Initialize.
            _container.RegisterTypeForNavigation<CotacoesView>();
            _container.RegisterTypeForNavigation<CotacaoListaView>();
            _container.RegisterTypeForNavigation<CotacaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<CotacaoFichaAtualizarView>();
        }
    }
}
