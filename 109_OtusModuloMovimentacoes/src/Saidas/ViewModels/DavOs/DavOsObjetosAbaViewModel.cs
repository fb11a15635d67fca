/*
 * Tab wrapper that shows the given view model under the title OBJETOS with the DAV OS objects
 * caption.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsObjetosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DavOsObjetosAbaViewModel(IViewModelDtoBase viewModel) : base("OBJETOS", "Objetos do DAV OS", viewModel)
        {
        }
    }
}
