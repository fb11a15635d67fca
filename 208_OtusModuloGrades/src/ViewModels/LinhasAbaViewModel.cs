/*
 * Tab wrapper for the row editor, passing its fixed caption "LINHAS", its description and the
 * wrapped view model to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Grades.ViewModels
{
    internal class LinhasAbaViewModel : AbaAuxiliarViewModelBase
    {
        public LinhasAbaViewModel(IViewModelDtoBase viewModel)
            : base("LINHAS", "Cadastro de linhas", viewModel)
        {
        }
    }
}
