/*
 * Supplies the main tab of a return form, with the fixed title "Devolução" and the subtitle "Dados
 * principais".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class DevolucaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public DevolucaoAbaViewModel(IViewModelPrincipal viewModel) : base("Devolução", "Dados principais", viewModel)
        {
            
        }
    }
}
