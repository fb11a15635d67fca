/*
 * Registers the payment module's views with the Unity container so Prism region navigation can
 * create them by name. Prism loads this module only on request, after the six modules named in its
 * dependency attributes, and then calls Initialize, which registers nine view types.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Views;
using Otus.Infraestrutura.Views.PredefinicaoLancamentosFinanceiros;
using Otus.Modulo.Pagamentos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Pagamentos
{
    /// <summary>
    /// With OnDemand set, Prism does not load this module at startup; it is loaded when something
    /// asks for it by module name.
    /// </summary>
    [Module(ModuleName = "PagamentoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    [ModuleDependency("QuitacaoModulo")]
    [ModuleDependency("ContaModulo")]
    [ModuleDependency("RelatorioModulo")]
    public class PagamentoModulo : IModule
    {
        /// <summary>
        /// Shared Unity container that Prism passes in when it builds the module, used only in
        /// Initialize.
        /// </summary>
        private readonly IUnityContainer _container;

        public PagamentoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each RegisterTypeForNavigation call registers the view under its type name, so a
            // navigation request for that name resolves to a new view instance.
            _container.RegisterTypeForNavigation<PagamentosView>();
            _container.RegisterTypeForNavigation<PagamentoListaView>();
            _container.RegisterTypeForNavigation<PagamentoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PagamentoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<ReplicarFichaView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroListaView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroFichaAtualizarView>();
            _container.RegisterTypeForNavigation<PagamentoAnexosFichaView>();
        }
    }
}
