/*
 * Tab wrapper that shows a given view model under a fixed title and subtitle for the list of items
 * from movements.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesItensDetalheAbaViewModel : AbaViewModelBase
    {
        public MovimentacoesItensDetalheAbaViewModel(IViewModelBase viewModel)
            : base("ITENS MOVIMENTAÇÕES", "Lista de itens das movimentações", viewModel)
        {
        }
    }
}
