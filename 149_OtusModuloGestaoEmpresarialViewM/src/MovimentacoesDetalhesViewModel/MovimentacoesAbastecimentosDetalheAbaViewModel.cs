/*
 * Tab wrapper that hands AbaViewModelBase the fixed "ABASTECIMENTOS" caption, its description and
 * the view model given to the constructor; it adds no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesAbastecimentosDetalheAbaViewModel : AbaViewModelBase
    {
        public MovimentacoesAbastecimentosDetalheAbaViewModel(IViewModelBase viewModel) : base("ABASTECIMENTOS", "Lista de abastecimentos", viewModel)
        {
        }
    }
}
