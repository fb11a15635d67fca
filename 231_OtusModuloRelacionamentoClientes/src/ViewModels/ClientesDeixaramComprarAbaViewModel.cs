/*
 * Builds the stopped-buying tab by passing a fixed title, subtitle and the wrapped view model to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	public class ClientesDeixaramComprarAbaViewModel : AbaAuxiliarViewModelBase
	{
		public ClientesDeixaramComprarAbaViewModel(IViewModelDtoBase viewModel) : base("Deixaram de comprar", "Última venda por cliente", viewModel) { }
	}
}
