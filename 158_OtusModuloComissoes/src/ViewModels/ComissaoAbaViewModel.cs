/*
 * Commission tab that passes the fixed labels "COMISSÕES" and "Dados principais" and the wrapped
 * view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Comissoes.ViewModels
{
    public class ComissaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public ComissaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("COMISSÕES", "Dados principais", viewModel)
        {
        }
    }
}
