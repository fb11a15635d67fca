/*
 * Starts the cardapio module by giving ModuloBase the region manager, the cardapio module region,
 * CardapioListaView as the first view, and a new ResolucaoBase.
 */
namespace Otus.Modulo.Cardapios.ViewModels {

    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Infraestrutura.ViewModels;
    using Prism.Regions;

    public class CardapiosViewModel : ModuloBase {
        public CardapiosViewModel(IRegionManager regionManager) : 
            base(regionManager, Regioes.ModuloCardapioRegion, "CardapioListaView", new ResolucaoBase()) {  }
    }
}
