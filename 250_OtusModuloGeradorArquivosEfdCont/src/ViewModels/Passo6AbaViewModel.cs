/*
 * Describes this step's tab by passing the heading "6º PASSO", the caption "Definição da
 * atividade" and the step's view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo6AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo6AbaViewModel(IViewModelDtoBase viewModel) : base("6º PASSO", "Definição da atividade", viewModel)
        {
        }
    }
}
