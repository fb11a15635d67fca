/*
 * Defines the only tab of the bulk renewal screen, passing its title, subtitle and owning view
 * model to the base tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratosEmMassaAbaViewModel : AbaPrincipalViewModelBase
    {
        public RenovarContratosEmMassaAbaViewModel(IViewModelPrincipal viewModel)
            : base("RENOVAÇÃO EM MASSA", "Filtre e renove em massa", viewModel)
        {
        }
    }
}
