/*
 * A Prism module that Unity builds with its container; when initialized, it registers the list
 * view and the record view so that region navigation can resolve them by type name.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.RenegociacaoECobrancas.Views;

namespace Otus.Modulo.RenegociacaoECobrancas
{
    /// <summary>
    /// OnDemand means the module loads only when requested, and Prism loads the five named
    /// dependency modules before it.
    /// </summary>
    [Module(ModuleName = "RenegociacaoECobrancaModulo", OnDemand = true)]
    [ModuleDependency("EmailModeloModulo")]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ContaModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    public class RenegociacaoECobrancaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RenegociacaoECobrancaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<RenegociacaoECobrancasView>();
            _container.RegisterTypeForNavigation<RenegociacaoECobrancaFichaView>();
        }
    }
}
