/*
 * Prism module, loaded only on demand and after the three named modules, that registers this
 * module's six views with the injected Unity container when Prism calls Initialize.
 */
using Otus.Modulo.FarmaciasPopulares.Views;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;

namespace Otus.Modulo.FarmaciasPopulares
{
    [Module(ModuleName = "FarmaciaPopularModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("RecebimentoModulo")]
    public class FarmaciaPopularModulo : IModule
    {
        private readonly IUnityContainer _container;

        public FarmaciaPopularModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each registration lets region navigation resolve the view by its type name, so a
            // view missing from this list cannot be a navigation target.
            _container.RegisterTypeForNavigation<FarmaciasPopularesView>();
            _container.RegisterTypeForNavigation<FarmaciaPopularListaView>();
            _container.RegisterTypeForNavigation<FarmaciaPopularFichaAdicionarView>();
            _container.RegisterTypeForNavigation<FarmaciaPopularFichaAtualizarView>();
            _container.RegisterTypeForNavigation<FarmaciaPopularResumoView>();
            _container.RegisterTypeForNavigation<MinisterioSaudeFichaView>();
        }
    }
}
