/*
 * Module view model that passes the region manager, the region
 * Regioes.ModuloSincronizacaoEcommerceRegion and the list view's name to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacoesEcommerceViewModel : ModuloBase
    {
        public SincronizacoesEcommerceViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloSincronizacaoEcommerceRegion, nameof(Views.SincronizacaoEcommerceListaView), new ResolucaoBase())
        {
        }
    }
}
