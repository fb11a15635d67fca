/*
 * Module shell view model. It passes the region manager, this module's region and the list view's
 * registered type name to ModuloBase, together with a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.FasesProducao.Views;
using Prism.Regions;

namespace Otus.Modulo.FasesProducao.ViewModels
{
    public class FasesProducaoViewModel : ModuloBase
    {
        public FasesProducaoViewModel(IRegionManager regionManager)
            : base(regionManager, 
                      Regioes.ModuloFasesProducaoRegion, 
                      typeof(FaseProducaoListaView).Name, 
                      new ResolucaoBase())
        {

        }
    }
}
