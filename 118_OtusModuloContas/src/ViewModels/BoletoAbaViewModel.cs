/*
 * Passes "BOLETO", "Dados principais" and the wrapped view model to AbaAuxiliarViewModelBase,
 * which supplies all behaviour.
 */
namespace Otus.Modulo.Contas.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class BoletoAbaViewModel
        : AbaAuxiliarViewModelBase
    {
        public BoletoAbaViewModel(IViewModelDtoBase viewModel)
            : base("BOLETO", "Dados principais", viewModel)
        {
        }
    }
}
