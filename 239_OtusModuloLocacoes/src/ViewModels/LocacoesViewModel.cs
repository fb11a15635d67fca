/*
 * Module shell view-model that passes the region manager, the rental module region, the view name
 * "LocacaoView" and a ResolucaoTotalTrabalho to ModuloBase.
 */
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Locacoes.ViewModels
{

    public class LocacoesViewModel : ModuloBase
    {
        public LocacoesViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloLocacoesRegion, "LocacaoView", new ResolucaoTotalTrabalho())
        {
        }
    }
}
