/*
 * Shell module view model that gives ModuloBase the fluxos-caixa region and FluxoCaixaFichaView as
 * that module's view.
 */
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.FluxosCaixa.ViewModels
{

	public class FluxosCaixaViewModel : ModuloBase
	{
		public FluxosCaixaViewModel(IRegionManager regionManager)
			: base(regionManager, Regioes.ModuloFluxosCaixaRegion, "FluxoCaixaFichaView", new ResolucaoBase())
		{
		}
	}
}
