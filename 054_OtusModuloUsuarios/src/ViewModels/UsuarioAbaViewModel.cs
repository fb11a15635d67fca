/*
 * Passes a fixed header and subheader, plus the wrapped view model, to the main tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuarioAbaViewModel : AbaPrincipalViewModelBase
    {
        public UsuarioAbaViewModel(IViewModelPrincipal viewModel)
            : base("USUÁRIO", "Dados principais", viewModel)
        {
        }
    }
}
