/*
 * Registers the module's two views with the Unity container so Prism region navigation can find
 * them; Prism loads the module only when requested, after the four named dependency modules.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.RenegociacaoPagamentos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.RenegociacaoPagamentos
{
    [Module(ModuleName = "RenegociacaoPagamentoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ContaModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    public class RenegociacaoPagamentoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RenegociacaoPagamentoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // RegisterTypeForNavigation keys each view by its class name, which is the name
            // callers must use when navigating.
            _container.RegisterTypeForNavigation<RenegociacaoPagamentosView>();
            _container.RegisterTypeForNavigation<RenegociacaoPagamentoFichaView>();
        }
    }
}
