/*
 * Declares a Prism module that registers the receipt screens with the Unity container, so that
 * region navigation can create them by name. Prism builds it with the container and then calls
 * Initialize. Initialize only performs these registrations and keeps no other state.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Views;
using Otus.Infraestrutura.Views.PredefinicaoLancamentosFinanceiros;
using Otus.Modulo.Recebimentos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Recebimentos
{
	/// <summary>
	/// OnDemand means Prism loads this module only when it is requested. Each ModuleDependency name
	/// must match a module that Prism loads first.
	/// </summary>
	[Module(ModuleName = "RecebimentoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    [ModuleDependency("QuitacaoModulo")]
    [ModuleDependency("ContaModulo")]
    [ModuleDependency("RelatorioModulo")]
    public class RecebimentoModulo : IModule
    {
        #region Construtor

        /// <summary>
        /// Stores the container that Prism injects, for Initialize to use.
        /// </summary>
        private readonly IUnityContainer _container;
        public RecebimentoModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region Inicializar Prism

        /// <summary>
        /// RegisterTypeForNavigation uses each view's class name as its navigation key, so
        /// navigation requests must use those exact names.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<RecebimentosView>();

            #region Ficha Recebimento Simples

            _container.RegisterTypeForNavigation<RecebimentoListaView>();
            _container.RegisterTypeForNavigation<RecebimentoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<RecebimentoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<ReplicarFichaView>();
            
            #endregion

            #region Ficha Predefinicao Lancamento Financeiro

            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroListaView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PredefinicaoLancamentoFinanceiroFichaAtualizarView>();

            #endregion

            #region Ficha Anexos Recebimento

            _container.RegisterTypeForNavigation<RecebimentoAnexosFichaView>();

            #endregion
        }

        #endregion
    }
}
