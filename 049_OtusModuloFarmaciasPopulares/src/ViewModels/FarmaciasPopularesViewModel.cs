/*
 * Registers the Farmácia Popular module with Prism: it passes the region manager, the module's
 * region constant and the name of the list view type to ModuloBase, together with a new
 * ResolucaoBase.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Nls;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.FarmaciasPopulares.Views;
using Prism.Regions;
namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class FarmaciasPopularesViewModel : ModuloBase
    {
        /// <summary>
        /// The view is identified by its type name, so renaming FarmaciaPopularListaView changes
        /// the string used to locate it.
        /// </summary>
        public FarmaciasPopularesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloFarmaciaPopularRegion, typeof(FarmaciaPopularListaView).Name, new ResolucaoBase())
        {
        }
    }
}
