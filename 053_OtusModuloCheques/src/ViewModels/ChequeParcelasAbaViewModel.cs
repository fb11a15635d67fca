/*
 * Sets up an auxiliary tab titled "Parcelas" with subtitle "Pagar ou receber", handing the given
 * view model to the base tab class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cheques.ViewModels
{
    public class ChequeParcelasAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores

        public ChequeParcelasAbaViewModel(IViewModelDtoBase viewModel)
            : base("Parcelas", "Pagar ou receber", viewModel)
        {
        }

        #endregion
    }
}
