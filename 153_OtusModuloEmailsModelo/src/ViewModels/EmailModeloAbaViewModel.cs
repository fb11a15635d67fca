/*
 * Tab view model that wraps a principal view model under fixed title and caption strings, passing
 * both strings and the wrapped model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EmailsModelo.ViewModels
{
    public class EmailModeloAbaViewModel : AbaPrincipalViewModelBase
    {
        public EmailModeloAbaViewModel(IViewModelPrincipal viewModel) : base("MODELOS DE E-MAIL", "Dados principais", viewModel)
        {
        }
    }
}
