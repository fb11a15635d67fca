/*
 * Tab view model for the sequence's main data. It passes two fixed captions and the wrapped view
 * model to its base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SequenciasMovimentacoes.ViewModels
{
    public class SequenciaMovimentacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public SequenciaMovimentacaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("SEQUÊNCIA NUMERAÇÃO", "Dados principais", viewModel)
        {

        }
    }
}
