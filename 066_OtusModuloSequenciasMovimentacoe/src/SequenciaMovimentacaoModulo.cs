/*
 * Registers the module's four views with the Unity container for Prism navigation, so each can be
 * navigated to once Initialize has run on this module.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.SequenciasMovimentacoes.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.SequenciasMovimentacoes
{
    /// <summary>
    /// OnDemand means Prism loads this module, and runs Initialize, only when it is requested
    /// explicitly rather than at startup.
    /// </summary>
    [Module(ModuleName = "SequenciaMovimentacaoModulo", OnDemand = true)]
    public class SequenciaMovimentacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// The container comes in through the constructor and is kept for the Initialize call.
        /// </summary>
        public SequenciaMovimentacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<SequenciasMovimentacoesView>();
            _container.RegisterTypeForNavigation<SequenciaMovimentacaoListaView>();
            _container.RegisterTypeForNavigation<SequenciaMovimentacaoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<SequenciaMovimentacaoFichaAdicionarView>();
           
        }
    }
}
