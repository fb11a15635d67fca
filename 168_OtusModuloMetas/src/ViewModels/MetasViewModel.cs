/*
 * Registers the goals module: ModuloBase gets the region manager, ModuloMetaRegion, the
 * "MetaFichaView" name and a new ResolucaoTotalTrabalho.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Metas.ViewModels
{
    public class MetasViewModel : ModuloBase
    {
        public MetasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloMetaRegion, "MetaFichaView", new ResolucaoTotalTrabalho())
        {
        }
    }
}
