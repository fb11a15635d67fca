/*
 * Registers the stock-count module with the base module class, naming its region and
 * ConferenciaEstoqueListaView as the view to show, with a default ResolucaoBase.
 */
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ConferenciasEstoque.Views;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{
    public class ConferenciasEstoqueViewModel : ModuloBase
    {
        public ConferenciasEstoqueViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloConferenciasEstoqueRegion,
                typeof (ConferenciaEstoqueListaView).Name, new ResolucaoBase())
        {
        }
    }
}
