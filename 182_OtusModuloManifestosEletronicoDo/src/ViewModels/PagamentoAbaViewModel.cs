/*
 * Main tab titled Pagamento, subtitled "Dados gerais", wrapping the principal view model it is
 * given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class PagamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public PagamentoAbaViewModel(IViewModelPrincipal viewModel) : base("Pagamento", "Dados gerais", viewModel)
        {
        }
    }
}
