/*
 * Declares the auxiliary "Seguro" tab, captioned "Seguradora da carga", shown over the given view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class SeguroAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SeguroAbaViewModel(IViewModelDtoBase viewModel) : base("Seguro", "Seguradora da carga", viewModel)
        {
        }
    }
}
