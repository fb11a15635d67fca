/*
 * Registers the report module's region and makes RelatorioListaView its starting view, passing a
 * ResolucaoTotalTrabalho instance to the module base.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RelatoriosViewModel : ModuloBase
    {
        public RelatoriosViewModel(IRegionManager regionManager) : base(
            regionManager, Regioes.ModuloRelatoriosRegion, 
            nameof(Views.RelatorioListaView), new ResolucaoTotalTrabalho())
        {
        }
    }
}
