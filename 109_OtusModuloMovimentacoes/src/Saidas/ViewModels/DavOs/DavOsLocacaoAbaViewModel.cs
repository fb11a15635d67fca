/*
 * Tab wrapper that shows the given view model under the title LOCAÇÃO with the rental contract
 * caption.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsLocacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DavOsLocacaoAbaViewModel(IViewModelDtoBase viewModel) : base("LOCAÇÃO", "Dados contrato locação", viewModel)
        {
        }
    }
}
