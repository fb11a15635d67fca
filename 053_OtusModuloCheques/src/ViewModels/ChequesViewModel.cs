/*
 * Entry view model for the cheques module. It passes the region manager, the cheques module
 * region, ChequeListaView's type name and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Cheques.Views;
using Prism.Regions;

namespace Otus.Modulo.Cheques.ViewModels
{
    public class ChequesViewModel : ModuloBase
    {
        #region Construtores

        public ChequesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloChequesRegion, typeof (ChequeListaView).Name, new ResolucaoBase())
        {
        }
        #endregion
    }
}
