/*
 * Prism module, loaded on demand and declared dependent on ProdutoServicoModulo. It registers the
 * three views with the Unity container for navigation by type name, matching how the view models
 * navigate, e.g. typeof(ProdutoServicoSelecionadoView).Name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.AlteracoesRapidas.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.AlteracoesRapidas
{
    [Module(ModuleName = "AlteracaoRapidaModulo", OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    public class AlteracaoRapidaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public AlteracaoRapidaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<AlteracoesRapidasView>();
            _container.RegisterTypeForNavigation<AlteracaoRapidaFichaView>();
            _container.RegisterTypeForNavigation<ProdutoServicoSelecionadoView>();
        }
    }
}
