/*
 * Auxiliary tab that passes the labels "Carregamento" and "Municípios" and the given view model to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
	public class CarregamentoAbaViewModel : AbaAuxiliarViewModelBase
	{
		public CarregamentoAbaViewModel(IViewModelDtoBase viewModel) : base("Carregamento", "Municípios", viewModel)
		{
		}
	}
}
