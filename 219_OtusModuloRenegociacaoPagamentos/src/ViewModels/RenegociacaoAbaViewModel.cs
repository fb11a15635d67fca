/*
 * Wraps RenegociacaoViewModel as a tab, giving the base class a fixed title and a subtitle about
 * merging and reinstalling parcels.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RenegociacaoPagamentos.ViewModels
{
    public class RenegociacaoAbaViewModel : AbaViewModelBase
    {
        public RenegociacaoAbaViewModel(RenegociacaoViewModel viewModel)
            : base("RENEGOCIAÇÃO", "Mesclar parcelas, Reparcelar", viewModel)
        {
        }
    }
}
