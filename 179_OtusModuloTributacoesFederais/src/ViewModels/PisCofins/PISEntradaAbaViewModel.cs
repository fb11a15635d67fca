/*
 * Tab entry titled "PIS ENTRADA" that shows a given view model under the auxiliary tab base, with
 * a fixed subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class PISEntradaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PISEntradaAbaViewModel(IViewModelDtoBase viewModel)
            : base("PIS ENTRADA", "Percentual, Base de Cálculo...", viewModel)
        {
            
        }
    }
}
