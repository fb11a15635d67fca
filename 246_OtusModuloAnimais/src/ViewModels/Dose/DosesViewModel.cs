/*
 * Hands ModuloBase the region manager, the dose region and a new ResolucaoBase, with no list view
 * name.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels.Dose
{
    public class DosesViewModel : ModuloBase
    {
        public DosesViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloDoseRegion, resolucao: new ResolucaoBase()) { }
    }
}
