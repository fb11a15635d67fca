/*
 * Main tab of the quick-menu screen, titled "Menu" and described as "Dados principais".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.MenusRapido.ViewModels
{
	public class MenuRapidoAbaViewModel : AbaPrincipalViewModelBase
	{
		public MenuRapidoAbaViewModel(IViewModelPrincipal viewModel) : base("Menu", "Dados principais", viewModel) { }
	}
}
