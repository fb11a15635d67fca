/*
 * A module based on ModuloBase, set up with the region manager, the region
 * Regioes.ModuloInformacaoExtraRegion, the view name "InformacaoExtraListaView" and a new
 * ResolucaoBase. It adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesExtras
{
    public class InformacoesExtrasViewModel : ModuloBase
    {
        public InformacoesExtrasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloInformacaoExtraRegion, "InformacaoExtraListaView", new ResolucaoBase())
        {

        }
    }
}
