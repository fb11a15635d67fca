/*
 * Wraps a step view model in a tab titled "Sistemas" by handing both to the AbaViewModelBase
 * constructor.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class Passo3AbaViewModel : AbaViewModelBase
    {        
        public Passo3AbaViewModel(IViewModelBase viewModel) : base("Sistemas",viewModel)
        {            
        }
    }
}
