/*
 * Prism module, loaded only on demand, that registers the notification-option list view and its
 * edit view with the Unity container so that region navigation can resolve either of them by name.
 */
using System.Windows.Controls;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Modulo.OpcoesNotificacao.Views;

namespace Otus.Modulo.OpcoesNotificacao
{
    [Module(ModuleName = "OpcaoNotificacaoModulo", OnDemand = true)]
    public class OpcaoNotificacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public OpcaoNotificacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<OpcoesNotificacaoView>();
            _container.RegisterTypeForNavigation<OpcaoNotificacaoFichaView>();
        }
    }
}
