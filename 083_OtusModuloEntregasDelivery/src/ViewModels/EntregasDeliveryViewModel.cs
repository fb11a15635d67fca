/*
 * Registers the delivery module by handing ModuloBase its region, the main form view by name, and
 * a full-work-area resolution setting.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.EntregasDelivery.Views;
using Prism.Regions;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class EntregasDeliveryViewModel : ModuloBase
    {
        public EntregasDeliveryViewModel(IRegionManager regionManager)
           : base(regionManager, Regioes.ModuloEntregasDeliveryRegion, nameof(EntregasDeliveryFichaPrincipalView), new ResolucaoTotalTrabalho())
        {
        }
    }
}
