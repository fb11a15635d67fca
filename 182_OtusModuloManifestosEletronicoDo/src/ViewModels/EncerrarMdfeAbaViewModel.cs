/*
 * Main tab that passes the labels "Encerrar MDF-e" and "Chave de acesso e protocolo" and the
 * principal view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
	public class EncerrarMdfeAbaViewModel : AbaPrincipalViewModelBase
	{
		public EncerrarMdfeAbaViewModel(IViewModelPrincipal viewModel) : base("Encerrar MDF-e", "Chave de acesso e protocolo", viewModel)
		{
		}
	}
}
