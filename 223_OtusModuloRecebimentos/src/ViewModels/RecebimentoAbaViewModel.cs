/*
 * Registers the receivables main tab with the fixed key "RECEBER", its title and the owning view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    public class RecebimentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public RecebimentoAbaViewModel(IViewModelPrincipal viewModel) : base("RECEBER", "Lançamento de contas à receber", viewModel)
        {
        }
    }
}
