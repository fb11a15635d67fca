/*
 * Main tab of the fuel purchase form. It passes "PRINCIPAL", the caption "Volume por tanque" and
 * the wrapped principal view model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class CompraCombustivelAbaViewModel : AbaPrincipalViewModelBase
    {
        public CompraCombustivelAbaViewModel(IViewModelPrincipal viewModel)
            : base("PRINCIPAL", "Volume por tanque", viewModel)
        {
        }
    }
}
