/*
 * Auxiliary tab titled "IPI SAÍDA" that hosts the saída section view model. It only fixes its
 * title and subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiSaidaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TributacaoIpiSaidaAbaViewModel(IViewModelDtoBase viewModel)
            : base("IPI SAÍDA", "Percentual, Base de cálculo...", viewModel)
        {
        }
    }
}
