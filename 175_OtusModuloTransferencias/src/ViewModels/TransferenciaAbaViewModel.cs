/*
 * The single form tab for a transfer. It passes the base a title, a hint of its fields and the
 * wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Transferencias.ViewModels
{
    public class TransferenciaAbaViewModel : AbaPrincipalViewModelBase
    {
        public TransferenciaAbaViewModel(IViewModelPrincipal viewModel) : base("Transferência", "Origem/Destino, Valor", viewModel)
        {
        }
    }
}
