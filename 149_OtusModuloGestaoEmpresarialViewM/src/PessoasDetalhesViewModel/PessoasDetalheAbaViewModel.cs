/*
 * Tab wrapper that passes a fixed people-list label and description to AbaViewModelBase, together
 * with the view model it wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.PessoasDetalhesViewModel
{
	public class PessoasDetalheAbaViewModel : AbaViewModelBase
	{
		public PessoasDetalheAbaViewModel(IViewModelBase viewModel)
			: base("PESSOAS", "Lista de pessoas", viewModel)
		{
		}
	}
}
