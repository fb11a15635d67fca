/*
 * Tab wrapper for the grid preview, passing its fixed caption "VISUALIZAÇÃO", its description and
 * the wrapped view model to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Grades.ViewModels
{
    public class VisualizacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public VisualizacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("VISUALIZAÇÃO", "Visualização da grade", viewModel)
        {
        }
    }
}
