/*
 * Defines the "Receita" main tab, with its description, around the given principal view model; all
 * behaviour comes from AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class ReceitaAbaViewModel : AbaPrincipalViewModelBase
    {
        public ReceitaAbaViewModel(IViewModelPrincipal viewModel)
            : base("Receita", "Registrar receita do consumidor", viewModel)
        {
        }
    }
}
