/*
 * Builds the customer selection tab by passing a fixed title, subtitle and the wrapped view model
 * to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class SelecaoClienteAbaViewModel : AbaViewModelBase
    {
        public SelecaoClienteAbaViewModel(IViewModelBase viewModel) : base("SELECIONE", "Resumo por cliente", viewModel) { }
    }
}
