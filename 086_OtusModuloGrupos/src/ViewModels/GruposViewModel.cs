/*
 * Group module shell; the base receives the group region, GrupoListaView's name as its view and a
 * fresh ResolucaoBase for window sizing.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Modulo.Grupos.Views;
    using Otus.Infraestrutura.ViewModels;
    using Prism.Regions;

    public class GruposViewModel : ModuloBase
    {
        public GruposViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloGrupoRegion, typeof(GrupoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
