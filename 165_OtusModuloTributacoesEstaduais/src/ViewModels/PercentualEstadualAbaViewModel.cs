/*
 * Auxiliary tab descriptor for state percentages, titled "PERCENTUAIS ESTADUAIS" with subtitle
 * "Estados, alíquotas", bound to the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class PercentualEstadualAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PercentualEstadualAbaViewModel(IViewModelDtoBase viewModel) 
            : base("PERCENTUAIS ESTADUAIS", 
                "Estados, alíquotas", 
                viewModel)
        {
        }
    }
}
