/*
 * Passes the title "Valores", the subtitle "Totais e impostos" and the wrapped view model to
 * AbaAuxiliarViewModelBase; adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class ValoresAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ValoresAbaViewModel(IViewModelDtoBase viewModel)
            : base("Valores", "Totais e impostos", viewModel)
        {

        }
    }
}
