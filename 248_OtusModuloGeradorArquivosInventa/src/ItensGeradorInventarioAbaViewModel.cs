/*
 * Declares the inventory-items tab. It passes the base a fixed title, a fixed subtitle and the
 * parent view model, and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosInventario.ViewModels
{
	public class ItensGeradorInventarioAbaViewModel : AbaAuxiliarViewModelBase
	{
		#region CONSTRUTOR

		public ItensGeradorInventarioAbaViewModel(IViewModelDtoBase viewModel)
			: base("ITENS DO INVENTÁRIO", "Ordenar, exportar e imprimir...", viewModel) { }

		#endregion
	}
}
