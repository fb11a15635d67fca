/*
 * Module entry for promotions. It targets the promotion region, opens on the list view and passes
 * a new ResolucaoBase to the base module.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocoesViewModel : ModuloBase
    {
        public PromocoesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPromocaoRegion, typeof(Views.PromocaoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
