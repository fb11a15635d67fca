/*
 * Passes the title "Modal", the subtitle "Rodoviário" and the wrapped view model to
 * AbaAuxiliarViewModelBase; adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class ModalAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ModalAbaViewModel(IViewModelDtoBase viewModel)
            : base("Modal", "Rodoviário", viewModel)
        {

        }
    }
}
