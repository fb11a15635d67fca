/*
 * Auxiliary tab descriptor that passes the fixed title "Itens", a description and the wrapped view
 * model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
    public class ItemRomaneioCargaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ItemRomaneioCargaAbaViewModel(IViewModelDtoBase viewModel) : base(
            @"Itens",
            @"Produtos das movimentações",
            viewModel)
        {
        }
    }
}
