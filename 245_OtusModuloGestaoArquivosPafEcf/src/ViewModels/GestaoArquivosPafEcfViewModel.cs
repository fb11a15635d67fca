/*
 * Module entry view model: passes the region manager, the module's region and the name of the
 * GestaoArquivoPafEcfFichaView type to ModuloBase, which receives the view by its type name rather
 * than by the type itself.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.GestaoArquivosPafEcf.Views;
using Prism.Regions;

using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivosPafEcfViewModel : ModuloBase
    {

        public GestaoArquivosPafEcfViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGestaoArquivoPafEcfRegion, typeof(GestaoArquivoPafEcfFichaView).Name,
                  new ResolucaoBase())
        {
        }
    }
}
