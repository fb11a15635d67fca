/*
 * Wraps an IViewModelInformacaoAba as a tab view model, taking the tab's title and subtitle from
 * that same wrapped view model.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class InformacaoAbaViewModel : AbaViewModelBase
    {
        public InformacaoAbaViewModel(IViewModelInformacaoAba viewModel)
            : base(viewModel.Titulo, viewModel.SubTitulo, viewModel)
        {
        }
    }
}
