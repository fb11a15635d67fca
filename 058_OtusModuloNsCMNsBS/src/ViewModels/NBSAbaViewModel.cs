/*
 * Tab view model that hands the fixed labels "NBS" and "Dados principais" and the wrapped view
 * model to AbaViewModelBase.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class NBSAbaViewModel : AbaViewModelBase
    {
        public NBSAbaViewModel(IViewModelBase viewModel) : base("NBS", "Dados principais", viewModel)
        {
        }
    }
}
