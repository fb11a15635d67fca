/*
 * Wraps a view model in a tab titled "Concluir"; InicialFormulario appends one around a
 * ConcluirViewModel when a task reports success.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class ConcluirAbaViewModel : AbaViewModelBase
    {
        public ConcluirAbaViewModel(IViewModelBase viewModel) : base("Concluir", viewModel)
        {
        }
    }
}
