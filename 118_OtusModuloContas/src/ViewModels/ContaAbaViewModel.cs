/*
 * Main tab labelled CONTA, "Dados principais", wrapping the account view model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Contas.ViewModels
{
    public class ContaAbaViewModel : AbaPrincipalViewModelBase
    {
        public ContaAbaViewModel(IViewModelPrincipal viewModel) : base("CONTA", "Dados principais", viewModel){}
    }
}
