/*
 * Auxiliary tab captioned "Modal" with the text "Rodoviário", attached to the given DTO view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ModalAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ModalAbaViewModel(IViewModelDtoBase viewModel) : base("Modal", "Rodoviário", viewModel)
        {

        }
    }
}
