/*
 * View model for the module shell. It gives the base the region manager, the transfers region, the
 * list view's type name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Transferencias.Views;
using Prism.Regions;

namespace Otus.Modulo.Transferencias.ViewModels
{
    public class TransferenciasViewModel : ModuloBase
    {
        public TransferenciasViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloTransferenciasRegion, typeof(TransferenciaListaView).Name, new ResolucaoBase())
        {
        }
    }
}
