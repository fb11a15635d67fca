/*
 * Declares the single auxiliary tab of the status-change form; AlterarSituacaoFormulario builds it
 * around an AlterarSituacaoViewModel.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.AlterarSituacao
{
    public class AlterarSituacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AlterarSituacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Manutenção", "Alterar situação", viewModel)
        {
        }
    }
}
