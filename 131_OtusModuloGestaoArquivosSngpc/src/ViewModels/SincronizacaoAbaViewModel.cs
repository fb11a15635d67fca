/*
 * Tab wrapper that shows the given view model under the title TRANSMISSÕES with the subtitle
 * Resumo das validações.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoArquivosSngpc.ViewModels
{
    public class SincronizacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SincronizacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("TRANSMISSÕES", "Resumo das validações", viewModel)
        {

        }
    }
}
