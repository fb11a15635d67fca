/*
 * Declares the mailing tab used for bulk e-mail; it passes the fixed caption, the subtitle and the
 * wrapped view model to the auxiliary tab base.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

	public class MalaDiretaAbaViewModel : AbaAuxiliarViewModelBase
	{
		public MalaDiretaAbaViewModel(IViewModelDtoBase viewModel)
			: base("Mala direta", "Envio de e-mail em massa", viewModel)
		{
		}
	}
}
