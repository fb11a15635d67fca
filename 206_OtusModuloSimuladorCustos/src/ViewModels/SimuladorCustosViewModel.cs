/*
 * Shell-side module view model for the cost simulator, passing the region manager, its region and
 * the cost sheet view's type name to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.SimuladorCustos.Views;
using Prism.Regions;

namespace Otus.Modulo.SimuladorCustos.ViewModels
{
	public class SimuladorCustosViewModel : ModuloBase
	{
		public SimuladorCustosViewModel(IRegionManager regionManager)
			: base(regionManager, Regioes.ModuloSimuladorCustosRegion, typeof(SimuladorCustoFichaView).Name, new ResolucaoBase())
		{
		}
	}
}
