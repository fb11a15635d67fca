/*
 * Hands ModuloBase the region manager, the TipoAdministracao region and a new ResolucaoBase,
 * without the list view name that the species and posologia modules pass.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels.TipoAdministracao
{
    public class TiposAdministracaoViewModel : ModuloBase
    {
        public TiposAdministracaoViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloTipoAdministracaoRegion, resolucao: new ResolucaoBase())
        {
        }
    }
}
