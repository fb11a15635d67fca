/*
 * Auxiliary tab view model that passes fixed title and subtitle texts plus the wrapped view model
 * to AbaAuxiliarViewModelBase, with no other behavior.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
	public class SelecaoProdutoIMendesAbaViewModel : AbaAuxiliarViewModelBase
	{
		public SelecaoProdutoIMendesAbaViewModel(IViewModelDtoBase viewModel) : base("SANEAMENTO", "Produtos para consulta", viewModel)
		{
		}
	}
}
