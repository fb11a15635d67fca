/*
 * Sector module shell view model; its base gets the sector module region and the list view's type
 * name, the key SetorModulo registers it under.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Setores.Views;
using Prism.Regions;

namespace Otus.Modulo.Setores.ViewModels
{
    public class SetoresViewModel : ModuloBase
    {
        public SetoresViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloSetorRegion, typeof(SetorListaView).Name, new ResolucaoBase())
        {

        }
    }
}
