/*
 * Auxiliary tab titled "Outras Informações" with a subtitle about additional data and XML
 * authorizations, bound to the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class OutrasInformacoeAbaViewModel : AbaAuxiliarViewModelBase
    {
        public OutrasInformacoeAbaViewModel(IViewModelDtoBase viewModel)
            : base("Outras Informações", "Adicionais e autorizações XML", viewModel)
        {
        }
    }
}
