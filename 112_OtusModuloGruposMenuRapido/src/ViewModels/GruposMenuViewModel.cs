/*
 * Registers the group module with ModuloBase, passing the region, the list view name and a new
 * ResolucaoBase, with no behaviour of its own.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
    using Otus.Modulo.GruposMenuRapido.Views;
    using Prism.Regions;

    namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class GruposMenuViewModel : ModuloBase
    {
        public GruposMenuViewModel(IRegionManager regionManager) :
            base(regionManager, 
                Regioes.ModuloGrupoMenuRegion,
                typeof(GrupoMenuListaView).Name, 
                new ResolucaoBase())
        {
        }
    }
}
