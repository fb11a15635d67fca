/*
 * Auxiliary form tab captioned "TERCEIROS", which PropriedadeRuralFormulario builds around a
 * TerceiroViewModel.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class TerceiroAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TerceiroAbaViewModel(IViewModelDtoBase viewModel)
            : base("TERCEIROS", "Dados principais", viewModel)
        {
            
        }
    }
}
