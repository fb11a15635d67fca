/*
 * Module view model that passes its base the Box module region and BoxListaView's type name, the
 * same key BoxModulo registers that view under.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Boxes.Views;
using Prism.Regions;

namespace Otus.Modulo.Boxes.ViewModels
{
    public class BoxesViewModel : ModuloBase
    {
        public BoxesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloBoxRegion, typeof(BoxListaView).Name, new ResolucaoBase())
        {
        }
    }
}
