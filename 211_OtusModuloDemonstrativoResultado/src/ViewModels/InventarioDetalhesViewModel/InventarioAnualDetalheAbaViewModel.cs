/*
 * Tab view model for the annual inventory detail; it gives its base two fixed captions and the
 * view model it wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.InventarioDetalhesViewModel
{
    public class InventarioAnualDetalheAbaViewModel : AbaViewModelBase
    {
        public InventarioAnualDetalheAbaViewModel(IViewModelBase viewModel) : base("INVENTÁRIO ANUAL", "Estoques mensais", viewModel)
        {
        }
    }
}
