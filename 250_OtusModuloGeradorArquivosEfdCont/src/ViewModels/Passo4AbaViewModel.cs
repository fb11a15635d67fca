/*
 * Describes this step's tab by passing the heading "4º PASSO", the caption "Indicador da
 * apropriação" and the step's view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo4AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo4AbaViewModel(IViewModelDtoBase viewModel) : base("4º PASSO", "Indicador da apropriação", viewModel)
        {
        }
    }
}
