/*
 * Main form tab that PropriedadeRuralFormulario builds around a PropriedadeRuralViewModel, giving
 * the base class its caption strings.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class PropriedadeRuralAbaViewModel : AbaPrincipalViewModelBase
    {
        public PropriedadeRuralAbaViewModel(IViewModelPrincipal viewModel)
            : base("PROPRIEDADE RURAL", "Dados principais", viewModel)
        {
        }
    }
}
