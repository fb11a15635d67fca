/*
 * A tab for the delivery registration form, with a fixed title and subtitle, wrapping the
 * principal view model the caller supplies.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class RegistroEntregaAbaViewModel : AbaPrincipalViewModelBase
    {
        public RegistroEntregaAbaViewModel(IViewModelPrincipal viewModel) : base("REGISTRO DE ENTREGA", "Dados sobre entrega efetuada", viewModel)
        {
        }
    }
}
