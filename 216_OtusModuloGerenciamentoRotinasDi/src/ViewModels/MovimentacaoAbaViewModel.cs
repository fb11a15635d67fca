/*
 * Defines the movements tab header, with a fixed title and a subtitle about today's forecast,
 * wrapping the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class MovimentacaoAbaViewModel : AbaViewModelBase
    {
        public MovimentacaoAbaViewModel(IViewModelBase viewModel) 
            : base("MOVIMENTAÇÕES", "Previsão para hoje", viewModel)
        {
        }
    }
}
