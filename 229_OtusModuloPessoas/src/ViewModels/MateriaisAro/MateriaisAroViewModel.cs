/*
 * Binds a module to Regioes.ModuloMaterialAroRegion through ModuloBase with a default
 * ResolucaoBase; unlike the other module view models here, it passes null instead of a list view's
 * type name.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Views.MateriaisAro;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels.MateriaisAro
{
    public class MateriaisAroViewModel : ModuloBase
    {
        public MateriaisAroViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloMaterialAroRegion, null, new ResolucaoBase())
        {
        }
    }
}
