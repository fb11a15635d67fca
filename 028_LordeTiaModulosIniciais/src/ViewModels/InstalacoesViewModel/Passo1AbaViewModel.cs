/*
 * Wraps a step view model as a wizard tab titled "Início", passing both to AbaViewModelBase.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;


namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
   public class Passo1AbaViewModel : AbaViewModelBase
    {
        public Passo1AbaViewModel(IViewModelBase viewModel) : base("Início", viewModel)
        {

        }
    }
}
