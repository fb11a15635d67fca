/*
 * Builds the one tab that shows a payment slip, with the fixed label "Boleto" and subtitle "Dados
 * para pagamento", around the view model it receives.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class BoletoPagamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public BoletoPagamentoAbaViewModel(IViewModelPrincipal viewModel) : base("Boleto", "Dados para pagamento", viewModel)
        {            
        }
    }
}
