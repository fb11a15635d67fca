/*
 * Wraps a step view model in a tab titled "Termos de uso" by passing both to the AbaViewModelBase
 * constructor.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class Passo2AbaViewModel : AbaViewModelBase
    {
        public Passo2AbaViewModel(IViewModelBase viewModel) : base("Termos de uso", viewModel)
        {
        }
    }
}
