/*
 * Module view model that registers the delivery control module in its Prism region and starts it
 * on the ControleEntregaListaView list view.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
	public class ControlesEntregaViewModel : ModuloBase
	{
		public ControlesEntregaViewModel(IRegionManager regionManager)
			: base(regionManager, MelriRa.Infrastructure.Crosscutting.Constant.Regioes.ModuloControleEntregaRegion, typeof(Views.ControleEntregaListaView).Name, new ResolucaoBase())
		{
		}
	}
}
