/*
 * Tab wrapper that shows BloqueioViewModel under a fixed lock/unlock title and subtitle.
 */
namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    
    public class BloqueioAbaViewModel : AbaViewModelBase
    {
        public BloqueioAbaViewModel(BloqueioViewModel viewModel) : base("BLOQUEIO", "Bloquear, desbloquear", viewModel) {}
    }
}
