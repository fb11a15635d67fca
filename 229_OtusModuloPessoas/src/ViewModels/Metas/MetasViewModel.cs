/*
 * Module entry for monthly goals. It passes the region manager, ModuloMetaRegion, the
 * MetaListaView type name and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Views.Metas;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels.Metas
{
    public class MetasViewModel : ModuloBase
    {
        public MetasViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloMetaRegion, 
                  typeof(MetaListaView).Name, 
                  new ResolucaoBase())
        {

        }
    }
}
