/*
 * Defines the cashback tab of a person's record, passing its code, caption and the shared record
 * view model to the auxiliary-tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Cashback 
{
	public class CashbackAbaViewModel : AbaAuxiliarViewModelBase
	{
        public CashbackAbaViewModel(IViewModelDtoBase viewModel)
            : base("Cashback", "Cashback disponível", viewModel)
        {
        }
	}
}
