/*
 * Tab wrapper giving AbaViewModelBase the "MOVIMENTAÇÕES" caption, its description and the wrapped
 * view model, with no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesDetalheAbaViewModel : AbaViewModelBase
    {
        public MovimentacoesDetalheAbaViewModel(IViewModelBase viewModel) : base("MOVIMENTAÇÕES", "Lista de movimentações", viewModel)
        {
        }
    }
}
