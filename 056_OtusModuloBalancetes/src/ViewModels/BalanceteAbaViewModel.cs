/*
 * Tab wrapper that takes its title and subtitle from the wrapped view model and also hands that
 * view model itself to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Balancetes.ViewModels
{
    public class BalanceteAbaViewModel : AbaViewModelBase
    {
        public BalanceteAbaViewModel(IViewModelInformacaoAba viewModel)
            : base(viewModel.Titulo, viewModel.SubTitulo, viewModel)
        {
        }
    }
}
