/*
 * Tab view model for the form's main data tab; it passes the fixed title "PLANO DE CONTAS", the
 * subtitle and the wrapped view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class PlanoContaAbaViewModel : AbaPrincipalViewModelBase
    {
        public PlanoContaAbaViewModel(IViewModelPrincipal viewModel)
            : base("PLANO DE CONTAS", "Dados principais", viewModel)
        {

        }
    }
}
