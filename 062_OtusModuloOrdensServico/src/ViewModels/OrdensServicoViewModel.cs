/*
 * Host view model for the service-order module: it binds the module region to OrdemServicoView
 * with full-work-area resolution. Original resets that resolution unless the current view's type
 * name contains "OrdemServicoView".
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.OrdensServico.ViewModels
{
    public class OrdensServicoViewModel : ModuloBase
    {
        public OrdensServicoViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloOrdemServicoRegion, "OrdemServicoView", new ResolucaoTotalTrabalho())
        {
        }

        public override void Original()
        {
            if (!ViewAtual().GetType().Name.Contains("OrdemServicoView"))
            {
                Resolucao.Reset();
            }
        }
    }
}
