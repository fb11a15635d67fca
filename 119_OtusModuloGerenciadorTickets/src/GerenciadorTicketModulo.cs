/*
 * Prism module, loaded only on demand and after the three modules named in its dependency
 * attributes, that registers four ticket-manager views with the Unity container for region
 * navigation when Prism calls Initialize. It holds the container from its constructor until then.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GerenciadorTickets.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GerenciadorTickets
{
    [Module(ModuleName = "GerenciadorTicketModulo", OnDemand = true)]
    [ModuleDependency("RelatorioModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("PromocaoScanntechModulo")]
    public class GerenciadorTicketModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GerenciadorTicketModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its type name for navigation requests, so a view left
            // out of this list cannot be navigated to.
            _container.RegisterTypeForNavigation<GerenciadorTicketsView>();
            _container.RegisterTypeForNavigation<GerenciadorTicketListaView>();
            _container.RegisterTypeForNavigation<GerenciadorTicketFichaAdicionarView>();
            _container.RegisterTypeForNavigation<GerenciadorTicketFichaAtualizarView>();
        }
    }
}
