/*
 * Main tab view model with no behaviour of its own; it passes two fixed captions and the parent
 * view model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
	public class AnuncioShopeeAbaViewModel: AbaPrincipalViewModelBase
	{
		public AnuncioShopeeAbaViewModel(IViewModelPrincipal viewModel)
			: base("Anúncio", "Dados principais", viewModel)
		{
		}
	}
}
