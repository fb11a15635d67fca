/*
 * Gives the attachment tab the label "Anexos" and a description, and wraps the given attachment
 * view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.VisualizarAnexos.ViewModels
{
    public class VisualizarAnexoAbaViewModel : AbaViewModelBase
    {
        public VisualizarAnexoAbaViewModel(VisualizarAnexoViewModel viewModel)
            : base("Anexos", "Visualização de anexos", viewModel)
        { }
    }
}
