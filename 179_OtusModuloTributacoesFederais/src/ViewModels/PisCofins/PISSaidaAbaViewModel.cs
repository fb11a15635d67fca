/*
 * Tab entry titled "PIS SAÍDA" that shows a given view model under the auxiliary tab base, with a
 * fixed subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class PISSaidaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PISSaidaAbaViewModel(IViewModelDtoBase viewModel)
            : base("PIS SAÍDA", "Percentual, Base de Cálculo", viewModel)
        {
            
        }
    }
}
