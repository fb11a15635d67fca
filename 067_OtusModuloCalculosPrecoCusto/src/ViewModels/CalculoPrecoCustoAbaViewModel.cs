/*
 * Single tab view model that places a principal view model under the fixed labels "PREÇO DE CUSTO"
 * and "Dados principais" and hands everything to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.CalculosPrecoCusto.ViewModels
{
    public class CalculoPrecoCustoAbaViewModel : AbaPrincipalViewModelBase
    {
        public CalculoPrecoCustoAbaViewModel(IViewModelPrincipal viewModel)
            : base("PREÇO DE CUSTO", "Dados principais", viewModel)
        {
        }
    }
}
