/*
 * Module entry view model that hands the region manager, the balance module region and the fiche
 * view's name to ModuloBase. Using nameof keeps that name equal to the one registered for
 * navigation.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Balancetes.Views;
using Prism.Regions;

namespace Otus.Modulo.Balancetes.ViewModels
{
    public class BalancetesViewModel : ModuloBase
    {
        public BalancetesViewModel(IRegionManager regionManager)
            : base(regionManager,
                  Regioes.ModuloBalancetesRegion,
                  nameof(BalanceteFichaView),
                  new ResolucaoBase())
        {

        }
    }
}
