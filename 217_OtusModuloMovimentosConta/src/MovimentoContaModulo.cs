/*
 * Loads this module's screens on demand and registers them with the Unity container so region
 * navigation can create them. The container comes in through the constructor and is kept for
 * Initialize. Prism calls Initialize after loading the modules listed in ModuleDependency.
 */
using Otus.Infraestrutura.Views.PredefinicaoLancamentosFinanceiros;
using Otus.Modulo.MovimentosConta.Views;
using Prism.Modularity;
using Microsoft.Practices.Unity;
using Prism.Unity;

namespace Otus.Modulo.MovimentosConta
{
    /// <summary>
    /// With OnDemand set, Prism does not initialize this module at startup, only when the module is
    /// requested.
    /// </summary>
    [Module(
        ModuleName = "MovimentoContaModulo", 
        OnDemand = true)]
    [ModuleDependency("CentroCustoModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("ContaModulo")]
    [ModuleDependency("RelatorioModulo")]
    [ModuleDependency("RecebimentoModulo")]
    [ModuleDependency("PagamentoModulo")]
    [ModuleDependency("TransferenciaModulo")]
    [ModuleDependency("PropriedadeRuralModulo")]
    public class MovimentoContaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public MovimentoContaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its type name, so navigation requests must use that
            // exact name.
            _container.RegisterTypeForNavigation<MovimentosContaView>();
            _container.RegisterTypeForNavigation<MovimentoContaListaView>();
            _container.RegisterTypeForNavigation<MovimentoContaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<MovimentoContaFichaAtualizarView>();
            _container.RegisterTypeForNavigation<LancamentosArquivoOfxListaView>();
            _container.RegisterTypeForNavigation<ItemExtratoFichaView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroListaView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroFichaAtualizarView>();
        }
    }
}
