/*
 * Describes this step's tab by passing the heading "7º PASSO", the caption "Ipi" and the step's
 * view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo7AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo7AbaViewModel(IViewModelDtoBase viewModel) : base("7º PASSO", "Ipi", viewModel)
        {
        }
    }
}
