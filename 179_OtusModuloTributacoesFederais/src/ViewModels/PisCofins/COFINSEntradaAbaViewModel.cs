/*
 * Tab entry titled "COFINS ENTRADA" that shows a given view model under the auxiliary tab base,
 * with a fixed subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class COFINSEntradaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public COFINSEntradaAbaViewModel(IViewModelDtoBase viewModel)
            : base("COFINS ENTRADA", "Percentual, Base de cálculo...", viewModel)
        {

        }
    }
}
