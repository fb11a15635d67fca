/*
 * Declares an auxiliary tab that passes the strings "Pagamento" and "Componentes do pagamento" and
 * the wrapped view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class ComponentesPagamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ComponentesPagamentoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Pagamento", "Componentes do pagamento", viewModel)
        {
        }

    }
}
