/*
 * Registers the module's two views for navigation in the injected Unity container when Prism
 * initializes the module, which the attributes mark as loaded on demand and dependent on
 * ProdutoServicoModulo.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.AtualizacoesCustoMateriaPrima.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.AtualizacoesCustoMateriaPrima
{
    [Module(ModuleName = "AtualizacaoCustoMateriaPrimaModulo", OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    public class AtualizacaoCustoMateriaPrimaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public AtualizacaoCustoMateriaPrimaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<AtualizacoesCustoMateriaPrimaView>();
            _container.RegisterTypeForNavigation<AtualizacaoCustoMateriaPrimaFichaView>();
        }
    }
}
