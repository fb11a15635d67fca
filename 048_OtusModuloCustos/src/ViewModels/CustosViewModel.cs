/*
 * Hosts the cost module's region. ModuloBase receives the region manager, the ModuloCustosRegion
 * constant, CustoListaView's type name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Custos.Views;
using Prism.Regions;

namespace Otus.Modulo.Custos.ViewModels
{
    public class CustosViewModel : ModuloBase
    {
        public CustosViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloCustosRegion, typeof(CustoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
