/*
 * Freight module shell whose base gets the region manager, the freight region name, the list
 * view's type name and a default ResolucaoBase. The list view's type name matches its navigation
 * registration in FreteModulo.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Fretes.Views;
using Prism.Regions;

namespace Otus.Modulo.Fretes.ViewModels
{
    public class FretesViewModel : ModuloBase
    {
        public FretesViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloFreteRegion, typeof(FreteListaView).Name, new ResolucaoBase())
        {
        }
    }
}
