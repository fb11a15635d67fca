/*
 * Declares the cashback tab: it hands the fixed caption, the subtitle and the wrapped view model
 * to the auxiliary tab base.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

	public class CreditoAbaViewModel : AbaAuxiliarViewModelBase
	{
		public CreditoAbaViewModel(IViewModelDtoBase viewModel)
			: base("Cashback", "Cashback para usar em compras", viewModel)
		{
		}
	}
}
