/*
 * An auxiliary tab that wraps the given view model and passes the fixed title and subtitle to its
 * base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class PercentualIbsCbsAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PercentualIbsCbsAbaViewModel(IViewModelDtoBase viewModel)
            : base("PERCENTUAIS", "Estados, alíquotas", viewModel)
        {
            
        }
    }
}
