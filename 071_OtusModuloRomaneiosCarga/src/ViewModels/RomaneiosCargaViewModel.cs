/*
 * Module view model that passes the region manager, the load-manifest region and the list view
 * name to ModuloBase, with a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
	public class RomaneiosCargaViewModel : ModuloBase
	{
		public RomaneiosCargaViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloRomaneioCargaRegion, nameof(Views.RomaneioCargaListaView),
			new ResolucaoBase())
		{
		}
	}
}
