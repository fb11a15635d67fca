/*
 * Prism module, loaded on demand after its four declared dependency modules, that registers its
 * views for region navigation in the Unity container. The constructor also asks the module manager
 * to load two more modules, and Initialize registers six view types so they can be navigated to by
 * name.
 */
using Otus.Modulo.Etiquetas.Views;
using Otus.Modulo.Etiquetas.Views.EtiquetasImpressao;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;

namespace Otus.Modulo.Etiquetas
{
    /// <summary>
    /// Módulo de Etiquetas
    /// </summary>
    [Module(ModuleName = "EtiquetaModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ObjetoValorModulo")]
    [ModuleDependency("PromocaoModulo")]
    [ModuleDependency("OrdemProducaoModulo")]
    public class EtiquetaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public EtiquetaModulo(IUnityContainer container, IModuleManager moduleManager)
        {
            _container = container;
            // These two loads are requested when the module is constructed, before Initialize,
            // rather than through the dependency attributes above.
            moduleManager.LoadModule("MovimentacaoModulo");
            moduleManager.LoadModule("ProdutoServicoModulo");
        }

        /// <summary>
        /// Início do módulo
        /// </summary>
        public void Initialize()
        {
            // RegisterTypeForNavigation registers each view in the container under its type name,
            // which is the name region navigation requests resolve.
            _container.RegisterTypeForNavigation<EtiquetasView>();
            _container.RegisterTypeForNavigation<EtiquetaImpressaoFichaView>();
            _container.RegisterTypeForNavigation<EtiquetaConfiguracaoListaView>();
            _container.RegisterTypeForNavigation<EtiquetaConfiguracaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<EtiquetaConfiguracaoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<BuscaFiltroLancamentoItemRapidoView>();
        }
    }
}
