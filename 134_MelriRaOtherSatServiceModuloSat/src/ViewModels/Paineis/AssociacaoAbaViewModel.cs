/*
 * Tab wrapper that shows AssociacaoViewModel under a fixed title and subtitle given to
 * AbaViewModelBase.
 */
namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class AssociacaoAbaViewModel : AbaViewModelBase
    {
        public AssociacaoAbaViewModel(AssociacaoViewModel viewModel) : base("ASSOCIAR ASSINATURA",  "Vinculação com o aplicativo", viewModel) {}
    }
}
