/*
 * Auxiliary tab that PagamentoFormulario adds when evento is true. It places any IViewModelDtoBase
 * under the "Pagamento" title with the caption "Viagens acobertadas".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class PagamentoViagensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PagamentoViagensAbaViewModel(IViewModelDtoBase viewModel)
            : base("Pagamento", "Viagens acobertadas", viewModel)
        {

        }
    }
}
