/*
 * Tab view model that hands the fixed labels "NCM" and "Dados principais" and the wrapped view
 * model to AbaViewModelBase.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class NCMAbaViewModel : AbaViewModelBase
    {
        public NCMAbaViewModel(IViewModelBase viewModel) : base("NCM", "Dados principais", viewModel)
        {
        }
    }
}
