/*
 * Module entry view model that hands the region manager, the module region constant, the name of
 * the first view and a new ResolucaoTotalTrabalho to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
	public class ConsultasProdutoIMendesViewModel : ModuloBase
	{
		public ConsultasProdutoIMendesViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloConsultasProdutoIMendesRegion, "ConsultaProdutoIMendesFichaView", new ResolucaoTotalTrabalho())
		{
		}
	}
}
