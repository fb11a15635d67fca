/*
 * Wraps an item-extract view model in a tab, passing the fixed title "Extrato bancário" and a
 * subtitle to the base tab class.
 */
namespace Otus.Modulo.MovimentosConta.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class ItemExtratoAbaViewModel : AbaViewModelBase
    {
        public ItemExtratoAbaViewModel(IViewModelBase viewModel) : base("Extrato bancário", "Informações sobre o lançamento", viewModel)
        {
        }
    }
}
