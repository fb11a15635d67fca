/*
 * Prism module that, once loaded, registers the messages view and the notification list view with
 * the Unity container so region navigation can resolve them.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Mensagens.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Mensagens
{
    /// <summary>
    /// OnDemand means Prism loads this module only when requested, after the five listed modules.
    /// </summary>
    [Module(ModuleName = "MensagemModulo", OnDemand = true)]
    [ModuleDependency("PedidoEcommerceModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    [ModuleDependency("AgendamentoModulo")]
    [ModuleDependency("GestaoSincronizacaoScanntechModulo")]
    [ModuleDependency("InutilizacaoModulo")]
    public class MensagemModulo : IModule
    {
        #region [ DECLARAÇÕES ]

        private readonly IUnityContainer _container;

        #endregion

        public MensagemModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Called by Prism after loading; must run before any navigation to these views.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<MensagensView>();
            _container.RegisterTypeForNavigation<NotificacaoListaView>();
        }
    }
}
