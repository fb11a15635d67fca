/*
 * Declares an auxiliary payment tab with a fixed caption and subtitle, bound to the DTO view model
 * passed in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class PagamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PagamentoAbaViewModel(IViewModelDtoBase viewModel)
            : base("PAGAMENTO", "Parcelas e forma pagamento", viewModel)
        {
        }
    }
}
