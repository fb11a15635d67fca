/*
 * Entry view model for the FormatoAro module. It hands the base the region manager, the
 * ModuloFormatoAroRegion region, FormatoAroListaView as the view name and a default ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Views.FormatosAro;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels.FormatosAro
{
    public class FormatosAroViewModel : ModuloBase
    {
        public FormatosAroViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloFormatoAroRegion, nameof(FormatoAroListaView), new ResolucaoBase())
        {
        }
    }
}
