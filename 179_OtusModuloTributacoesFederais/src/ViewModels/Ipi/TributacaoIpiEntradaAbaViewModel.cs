/*
 * Auxiliary tab titled "IPI ENTRADA" that hosts the entrada section view model. It only fixes the
 * title and subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiEntradaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TributacaoIpiEntradaAbaViewModel(IViewModelDtoBase viewModel)
            : base("IPI ENTRADA", "Percentual, Base de Cálculo...", viewModel)
        {
        }
    }
}
