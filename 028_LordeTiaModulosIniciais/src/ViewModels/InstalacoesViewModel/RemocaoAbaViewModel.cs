/*
 * Wraps a step view model as a wizard tab titled "Remoção", passing both to AbaViewModelBase.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class RemocaoAbaViewModel : AbaViewModelBase
    {
        public RemocaoAbaViewModel(IViewModelBase viewModel) : base("Remoção", viewModel)
        {

        }
    }
}
