/*
 * Declares the Top 10 charts tab, covering products, customers and sellers; it passes the fixed
 * caption, the subtitle and the wrapped view model to the auxiliary tab base.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

	public class GraficosTopDezAbaViewModel : AbaAuxiliarViewModelBase
	{
		public GraficosTopDezAbaViewModel(IViewModelDtoBase viewModel)
			: base("Gráficos Top 10", "Produtos, clientes e vendedores", viewModel)
		{
		}
	}
}
