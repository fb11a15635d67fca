/*
 * Tab for the department form, with a fixed title and subtitle, wrapping the view model it
 * receives.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Departamentos.ViewModels
{
    public class DepartamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public DepartamentoAbaViewModel(IViewModelPrincipal viewModel)
            : base("DEPARTAMENTO", "Dados principais", viewModel)
        {
        }
    }
}
