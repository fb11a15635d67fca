/*
 * View model for the module shell. It gives ModuloBase the region manager, the module's region
 * name, the list view's type name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.CalculosPrecoVenda.Views;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
namespace Otus.Modulo.CalculosPrecoVenda.ViewModels
{
    public class CalculosPrecoVendaViewModel : ModuloBase
    {
        public CalculosPrecoVendaViewModel(IRegionManager regionManager)
            :base(regionManager, Regioes.ModuloCalculoPrecoVendaRegion, typeof(CalculoPrecoVendaListaView).Name, new ResolucaoBase())
        {
        }
    }
}
