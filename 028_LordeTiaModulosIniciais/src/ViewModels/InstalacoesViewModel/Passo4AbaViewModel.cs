/*
 * Wraps a step view model as a wizard tab titled "Configurações", passing both to
 * AbaViewModelBase.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class Passo4AbaViewModel : AbaViewModelBase
    {
        public Passo4AbaViewModel(IViewModelBase viewModel) : base("Configurações", viewModel)
        {

        }
    }
}
