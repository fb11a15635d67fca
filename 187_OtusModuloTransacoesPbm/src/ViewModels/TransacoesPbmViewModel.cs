/*
 * Entry view model for the PBM module. It passes the region manager, the PBM transaction region,
 * the view name TransacaoPbmFichaView and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.TransacoesPbm.ViewModels
{
    public class TransacoesPbmViewModel : ModuloBase
    {
        public TransacoesPbmViewModel(IRegionManager regionManager) :
            base(regionManager, Regioes.ModuloTransacaoPbmRegion, "TransacaoPbmFichaView", new ResolucaoBase())
        {
        }
    }
}
