/*
 * Tab view model that passes the captions "Reboque" and "Reboques e proprietários" and the wrapped
 * view model to its base, and has no other behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ReboqueAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ReboqueAbaViewModel(IViewModelDtoBase viewModel)
            : base("Reboque", "Reboques e proprietários", viewModel)
        {

        }
    }
}
