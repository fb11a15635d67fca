/*
 * Module entry for nutritional information: the constructor only passes the Prism region manager,
 * the region constant, the list view's name and a new ResolucaoBase to ModuloBase.
 */
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesNutricionais
{
    public class InformacoesNutricionaisViewModel : ModuloBase
    {
        public InformacoesNutricionaisViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloInformacaoNutricionalRegion, "InformacaoNutricionalListaView", new ResolucaoBase())
        {
        }
    }
}
