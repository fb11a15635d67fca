/*
 * Registers the purchase suggestion module. ModuloBase receives its region, the view name
 * "SugestaoCompraFichaView" and a ResolucaoTotalTrabalho instance.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class SugestaoComprasViewModel : ModuloBase
    {
        public SugestaoComprasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloSugestaoComprasRegion, "SugestaoCompraFichaView", new ResolucaoTotalTrabalho())
        {
        }
    }
}
