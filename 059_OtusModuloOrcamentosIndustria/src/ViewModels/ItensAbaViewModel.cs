/*
 * Declares the "Itens" auxiliary tab, titled "Itens do orçamento", for the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class ItensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ItensAbaViewModel(IViewModelDtoBase viewModel) : base("Itens", "Itens do orçamento", viewModel)
        {
            
        }
    }
}
