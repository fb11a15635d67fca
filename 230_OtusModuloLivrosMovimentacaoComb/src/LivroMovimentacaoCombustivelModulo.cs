/*
 * Registers this on-demand Prism module's screens with the Unity container so they can be reached
 * by navigation. Prism loads the person and product/service modules before it because of the
 * dependency attributes.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.LivrosMovimentacaoCombustivel.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel
{
    [Module(ModuleName = "LivroMovimentacaoCombustivelModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    public class LivroMovimentacaoCombustivelModulo : IModule
    {
        private readonly IUnityContainer _container;


        public LivroMovimentacaoCombustivelModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each call makes one view reachable through region navigation, and a view not
            // registered here cannot be navigated to.
            _container.RegisterTypeForNavigation<LivrosMovimentacaoCombustivelView>();
            _container.RegisterTypeForNavigation<LivroMovimentacaoCombustivelListaView>();
            _container.RegisterTypeForNavigation<VolumeInicialFichaView>();
            _container.RegisterTypeForNavigation<GerarFolhasFichaView>();
            _container.RegisterTypeForNavigation<FolhaFichaView>();
            _container.RegisterTypeForNavigation<ImprimirLivroMovimentacaoCombustivelFichaView>();
        }
    }
}
