/*
 * Declares the "Pets" auxiliary tab of a DAV-OS, titled "Pets do DAV-OS", attached to the given
 * view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsAnimaisAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DavOsAnimaisAbaViewModel(IViewModelDtoBase viewModel) : base("Pets", "Pets do DAV-OS", viewModel)
        {
        }
    }
}
