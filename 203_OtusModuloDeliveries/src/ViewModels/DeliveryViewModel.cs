/*
 * Registers the deliveries module's main view in its region with a full-workspace resolution and
 * reapplies that resolution whenever a restore event is published.
 */
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Deliveries.Events;
using Otus.Modulo.Deliveries.Views;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Deliveries.ViewModels
{
    public class DeliveryViewModel : ModuloBase
    {
        public DeliveryViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloDeliveriesRegion, typeof(DeliveryFichaPrincipalView).Name, new ResolucaoTotalTrabalho())
        {
            // The handler casts Resolucao back to ResolucaoTotalTrabalho, matching the instance
            // passed to the base constructor, and calls Update.
            DadosSistema.GetEventPublisher().GetEvent<RestaurarResolucaoEvent>(@event =>
                {
                    HelperObject.To<ResolucaoTotalTrabalho>(Resolucao).Update();
                });
        }
    }
}
