/*
 * Prism module, loaded only on demand, that registers the password-manager shell view and the
 * password list view for region navigation through the injected Unity container.
 */
using Otus.Infraestrutura;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Microsoft.Practices.Unity;
using Otus.Modulo.GerenciadorSenhas.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GerenciadorSenhas
{
    [Module(ModuleName = "GerenciadorSenhaModulo", OnDemand = true)]
    public class GerenciadorSenhaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GerenciadorSenhaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Registering with no explicit name uses the type name as the navigation key;
            // GerenciadorSenhasViewModel relies on this when it passes
            // typeof(GerenciadorSenhaListaView).Name as its start view.
            _container.RegisterTypeForNavigation<GerenciadorSenhasView>();
            _container.RegisterTypeForNavigation<GerenciadorSenhaListaView>();
        }
    }
}
