/*
 * Declares the "Itens do Cardápio" auxiliary tab, subtitled "Produtos e observações", for the
 * given view model; AbaAuxiliarViewModelBase supplies all behavior.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class ItensCardapioAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ItensCardapioAbaViewModel(IViewModelDtoBase viewModel) : base("Itens do Cardápio", "Produtos e observações", viewModel)
        {
        }
    }
}
