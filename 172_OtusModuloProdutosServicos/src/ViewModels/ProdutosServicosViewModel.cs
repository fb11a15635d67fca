/*
 * Module view model that hands ModuloBase the region manager, the ModuloProdutosServicosRegion
 * region, the ProdutoServicoListaView type name and a new ResolucaoBase.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels {
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Infraestrutura.ViewModels;
    using Otus.Modulo.ProdutosServicos.Views;
    using Prism.Regions;

    public class ProdutosServicosViewModel : ModuloBase {
        public ProdutosServicosViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloProdutosServicosRegion,
            typeof (ProdutoServicoListaView).Name, new ResolucaoBase()) {
                
        }
    }
}
