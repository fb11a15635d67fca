/*
 * Entry view model for the price-table module. It passes the region manager to ModuloBase with the
 * price-table module region, the name of TabelaPrecoListaView and a new ResolucaoBase.
 */
namespace Otus.Modulo.TabelasPreco.ViewModels
{
    using Otus.Modulo.TabelasPreco.Views;
    using Otus.Infraestrutura.ViewModels;
    using Prism.Regions;

    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class TabelasPrecoViewModel : ModuloBase
    {
        public TabelasPrecoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloTabelaPrecoRegion, typeof(TabelaPrecoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
