/*
 * Tab view model that wraps a RenegociacaoViewModel under a caption for merging and re-splitting
 * installments.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class RenegociacaoAbaViewModel : AbaViewModelBase
    {
        public RenegociacaoAbaViewModel(RenegociacaoViewModel viewModel)
            : base("RENEGOCIAÇÃO", "Mesclar parcelas, Reparcelar", viewModel)
        {
        }
    }
}
