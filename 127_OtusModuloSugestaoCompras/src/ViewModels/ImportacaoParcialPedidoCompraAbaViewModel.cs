/*
 * Describes one tab of the partial import screen, passing a fixed title, subtitle and the wrapped
 * main view model to the shared tab base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialPedidoCompraAbaViewModel : AbaPrincipalViewModelBase
    {
        public ImportacaoParcialPedidoCompraAbaViewModel(IViewModelPrincipal viewModel) : base("Importação parcial", "Edite quantidade e fornecedor", viewModel)
        {
            
        }
    }
}
