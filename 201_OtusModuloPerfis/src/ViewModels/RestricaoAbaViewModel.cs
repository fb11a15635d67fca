/*
 * Tab titled "RESTRIÇÃO" with the caption "Dados principais" that wraps the restrictions view
 * model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Perfis.ViewModels
{
    public class RestricaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public RestricaoAbaViewModel(IViewModelDtoBase viewModel) : base("RESTRIÇÃO", "Dados principais", viewModel) { }
    }
}
