/*
 * Auxiliary tab that shows any IViewModelDtoBase under the "Carga de lotação" title with the
 * caption "Informações do descarregamento".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.CargasLotacoesViewModel
{
    public class CargaLotacaoDescarregamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CargaLotacaoDescarregamentoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Carga de lotação", "Informações do descarregamento", viewModel)
        {
        }
    }
}
