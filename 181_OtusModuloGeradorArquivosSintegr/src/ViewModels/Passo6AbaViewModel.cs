/*
 * Wraps a step view model as the tab titled "6º PASSO" with the subtitle "Outras informações".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo6AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo6AbaViewModel(IViewModelDtoBase viewModel) : base("6º PASSO", "Outras informações", viewModel)
        {
        }
    }
}
