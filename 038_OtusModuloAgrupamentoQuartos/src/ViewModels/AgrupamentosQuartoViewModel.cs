/*
 * Module view model that hands ModuloBase the region manager, the room-grouping module region, the
 * list view's name and a new ResolucaoBase.
 */
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AgrupamentoQuartos.Views;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class AgrupamentosQuartoViewModel : ModuloBase
    {
        public AgrupamentosQuartoViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloAgrupamentoQuartoRegion, typeof(AgrupamentoQuartoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
