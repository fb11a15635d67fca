/*
 * Defines the "ANEXOS" tab of a person's record, passing its code, caption and the shared record
 * view model to the auxiliary-tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Anexos 
{
	public class PessoaAnexosAbaViewModel : AbaAuxiliarViewModelBase 
	{
        public PessoaAnexosAbaViewModel(IViewModelDtoBase viewModel)
            : base("ANEXOS", "Anexos da pessoa", viewModel)
        {
		}
	}
}
