/*
 * Wraps a step view model as the tab titled "5º PASSO" with the subtitle "Dados de IPI,
 * exportação".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo5AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo5AbaViewModel(IViewModelDtoBase viewModel) : base("5º PASSO", "Dados de IPI, exportação", viewModel)
        {
        }
    }
}
