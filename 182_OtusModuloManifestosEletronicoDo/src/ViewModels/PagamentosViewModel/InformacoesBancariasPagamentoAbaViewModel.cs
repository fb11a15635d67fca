/*
 * Declares an auxiliary tab that passes the strings "Pagamento" and "Informações bancárias" and
 * the wrapped view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class InformacoesBancariasPagamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public InformacoesBancariasPagamentoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Pagamento", "Informações bancárias", viewModel)
        {
        }
    }
}
