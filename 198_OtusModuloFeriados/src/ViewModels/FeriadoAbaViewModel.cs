/*
 * Tab for the Feriado form that gives its base two fixed labels and the principal view model it
 * wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Feriados.ViewModels
{
    public class FeriadoAbaViewModel : AbaPrincipalViewModelBase
    {
        public FeriadoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Feriado", "Dados principais", viewModel)
        {
        }
    }
}
