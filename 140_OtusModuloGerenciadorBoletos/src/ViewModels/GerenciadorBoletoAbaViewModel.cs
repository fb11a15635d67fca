/*
 * Defines the main tab of the boleto manager form by passing the tab title, the section caption
 * and the wrapped view model to the shared tab base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    public class GerenciadorBoletoAbaViewModel : AbaPrincipalViewModelBase
    {
        public GerenciadorBoletoAbaViewModel(IViewModelPrincipal viewModel)
            : base("GERENCIADOR DE BOLETOS", "Dados principais", viewModel)
        {
        }
    }
}
