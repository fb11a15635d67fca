/*
 * Prism module, loaded on demand rather than at startup, that registers its four views for region
 * navigation in the Unity container injected through its constructor once Initialize runs.
 */
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Modulo.EmailsModelo.Views;

namespace Otus.Modulo.EmailsModelo
{
    [Module(ModuleName = "EmailModeloModulo", OnDemand = true)]
    public class EmailModeloModulo : IModule
    {
        readonly IUnityContainer _container;
        public EmailModeloModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // These views must be registered before any navigation names them; the list view model
            // navigates by the add and update views' type names.
            _container.RegisterTypeForNavigation<EmailsModeloView>();
            _container.RegisterTypeForNavigation<EmailModeloListaView>();
            _container.RegisterTypeForNavigation<EmailModeloFichaAtualizarView>();
            _container.RegisterTypeForNavigation<EmailModeloFichaAdicionarView>();
        }
    }
}
