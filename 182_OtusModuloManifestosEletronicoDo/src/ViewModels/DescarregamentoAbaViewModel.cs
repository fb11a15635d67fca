/*
 * Auxiliary tab titled Descarregamento, subtitled "Municípios e documentos", wrapping the view
 * model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class DescarregamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DescarregamentoAbaViewModel(IViewModelDtoBase viewModel) : base("Descarregamento", "Municípios e documentos", viewModel)
        {
        }
    }
}
