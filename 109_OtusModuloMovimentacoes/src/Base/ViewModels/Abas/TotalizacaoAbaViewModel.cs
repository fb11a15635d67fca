/*
 * Declares an auxiliary totals tab for the movement with a fixed caption and subtitle, bound to
 * the DTO view model passed in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class TotalizacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TotalizacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("TOTALIZAÇÃO", "Totalização da movimentação", viewModel)
        {
        }
    }
}
