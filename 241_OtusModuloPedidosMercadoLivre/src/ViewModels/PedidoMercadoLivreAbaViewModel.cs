/*
 * Tab view model that passes the fixed texts "Pedido" and "Dados do pedido", plus the given
 * principal view model, to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PedidosMercadoLivre.ViewModels
{
    public class PedidoMercadoLivreAbaViewModel : AbaPrincipalViewModelBase
    {
        public PedidoMercadoLivreAbaViewModel(IViewModelPrincipal viewModel)
            : base("Pedido", "Dados do pedido", viewModel)
        {
        }
    }
}
