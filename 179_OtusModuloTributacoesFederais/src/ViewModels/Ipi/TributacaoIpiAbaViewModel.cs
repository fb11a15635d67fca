/*
 * Main IPI tab, titled "IPI", wrapping the principal view model. It adds nothing beyond the title
 * and subtitle it passes to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiAbaViewModel : AbaPrincipalViewModelBase
    {
        public TributacaoIpiAbaViewModel(IViewModelPrincipal viewModel)
            : base("IPI", "Descrição, Enquadramento...", viewModel)
        {
        }
    }
}
