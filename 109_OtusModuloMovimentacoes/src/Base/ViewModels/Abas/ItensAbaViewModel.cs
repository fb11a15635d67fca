/*
 * Declares an auxiliary tab for the movement's items with a fixed caption and subtitle, bound to
 * the DTO view model passed in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class ItensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ItensAbaViewModel(IViewModelDtoBase viewModel)
            : base("ITENS", "Itens da movimentação", viewModel)
        {
        }
    }
}
