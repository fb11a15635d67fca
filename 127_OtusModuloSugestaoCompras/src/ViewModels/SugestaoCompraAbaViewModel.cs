/*
 * Defines the "Sugestão de compra" tab, passing its title, subtitle and wrapped view model to
 * AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class SugestaoCompraAbaViewModel : AbaViewModelBase
    {
        public SugestaoCompraAbaViewModel(IViewModelBase viewModel)
            : base("Sugestão de compra", "Pedido de compra, impressão...", viewModel)
        {
        }
    }
}
