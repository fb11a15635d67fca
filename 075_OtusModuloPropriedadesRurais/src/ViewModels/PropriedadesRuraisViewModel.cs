/*
 * Module shell view model. It hands the region manager, the module's region constant, the list
 * view's type name and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PropriedadesRurais.Views;
using Prism.Regions;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class PropriedadesRuraisViewModel : ModuloBase
    {
        public PropriedadesRuraisViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPropriedadeRuralRegion, typeof(PropriedadeRuralListaView).Name, new ResolucaoBase())
        {
        }
    }
}
