/*
 * Tab entry titled "COFINS SAÍDA" that shows a given view model under the auxiliary tab base, with
 * its own fixed subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class COFINSSaidaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public COFINSSaidaAbaViewModel(IViewModelDtoBase viewModel)
            : base("COFINS SAÍDA", "Percentual, Base de Cálculo", viewModel)
        {
            
        }
    }
}
