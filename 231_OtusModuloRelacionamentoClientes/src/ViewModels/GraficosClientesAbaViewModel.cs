/*
 * Declares the customer charts tab, covering defaulters and gender; it passes the fixed caption,
 * the subtitle and the wrapped view model to the auxiliary tab base.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

	public class GraficosClientesAbaViewModel : AbaAuxiliarViewModelBase
	{
		public GraficosClientesAbaViewModel(IViewModelDtoBase viewModel)
			: base("Gráficos clientes", "Inadimplentes e gênero", viewModel)
		{
		}
	}
}
