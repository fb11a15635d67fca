/*
 * Wraps a view model in a tab titled "Instalação"; InicialFormulario adds one around an
 * InstalacaoViewModel as the install path's last tab.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class InstalacaoAbaViewModel : AbaViewModelBase
    {
        public InstalacaoAbaViewModel(IViewModelBase viewModel) : base("Instalação", viewModel)
        {
        }
    }
}
