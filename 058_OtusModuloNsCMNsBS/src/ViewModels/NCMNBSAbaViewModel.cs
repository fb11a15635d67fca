/*
 * Tab view model that hands the fixed labels "NCM e NBS" and "Dados principais" and the wrapped
 * view model to AbaViewModelBase.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class NCMNBSAbaViewModel : AbaViewModelBase
    {
        public NCMNBSAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel) : base("NCM e NBS", "Dados principais", viewModel)
        {
        }
    }
}
