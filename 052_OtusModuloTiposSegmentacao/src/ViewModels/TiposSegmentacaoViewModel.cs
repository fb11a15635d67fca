/*
 * Module shell view model that gives the base its region manager, the module's region key, the
 * list view's type name and a new ResolucaoBase.
 */
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TiposSegmentacao.Views;

namespace Otus.Modulo.TiposSegmentacao.ViewModels
{
    public class TiposSegmentacaoViewModel : ModuloBase
    {
        public TiposSegmentacaoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloTipoSegmentacaoRegion,
                typeof(TipoSegmentacaoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
