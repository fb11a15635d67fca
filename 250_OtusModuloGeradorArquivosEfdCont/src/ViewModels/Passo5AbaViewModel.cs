/*
 * Describes this step's tab by passing the heading "5º PASSO", the caption "Tipo de contribuição"
 * and the step's view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo5AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo5AbaViewModel(IViewModelDtoBase viewModel) : base("5º PASSO", "Tipo de contribuição", viewModel)
        {
        }
    }
}
