/*
 * Tab wrapper for the transfer screen: hands its fixed title, subtitle and the wrapped content
 * view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    public class TransferenciaCashbackAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TransferenciaCashbackAbaViewModel(IViewModelDtoBase viewModel)
            : base("TRANSFERÊNCIA", "Transferir cashback", viewModel)
        { }
    }
}
