/*
 * Defines the main tab for internal stock movement, passing its title, its subtitle and the given
 * principal view model to the base tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
	public class MovimentacaoInternaAbaViewModel : AbaPrincipalViewModelBase
	{
	    /// <summary>
		/// Movimentação interna.
		/// </summary>
		/// <param name="viewModel">View.</param>
        public MovimentacaoInternaAbaViewModel(IViewModelPrincipal viewModel)
			: base("Movimentação interna", "Estoque origem/destino", viewModel)
		{
		}
	}
}
