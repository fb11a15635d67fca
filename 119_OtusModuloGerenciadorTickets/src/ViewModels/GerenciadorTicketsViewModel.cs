/*
 * Configures a ModuloBase with Prism's IRegionManager, the Regioes.ModuloGerenciadorTicketsRegion
 * region, the type name of GerenciadorTicketListaView and a new ResolucaoBase. Everything else is
 * inherited.
 */
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GerenciadorTickets.Views;
using Prism.Regions;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketsViewModel : ModuloBase
    {
        public GerenciadorTicketsViewModel(IRegionManager regionManager)
            : base(
                regionManager,
                Regioes.ModuloGerenciadorTicketsRegion,
                typeof(GerenciadorTicketListaView).Name,
                new ResolucaoBase())
        {
        }
    }
}
