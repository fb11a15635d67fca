/*
 * Main tab that shows the given principal view model under the title "TIPO" with the subtitle
 * "Dados principais".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.TipoAdministracao
{
    public class TipoAdministracaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TipoAdministracaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("TIPO", "Dados principais", viewModel)
        {
        }
    }
}
