/*
 * Wraps a given view model in an auxiliary tab, passing the base a fixed preview title and
 * subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class PreVisualizacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PreVisualizacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("PRÉ-VISUALIZAÇÃO", "Visualizar alterações", viewModel)
        {
        }
    }
}
