/*
 * Form view model over an Order: once the base has taken the order, it adds one tab whose inner
 * view model is built from the base's Dto property.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos;

namespace Otus.Modulo.PedidosMercadoLivre.ViewModels
{
    public class PedidoMercadoLivreFormularioViewModel : FormularioEntity<Order>
    {
        public PedidoMercadoLivreFormularioViewModel(Order dto) : base(dto)
        {
            AdicionarProjetarAbas(new PedidoMercadoLivreAbaViewModel(new PedidoMercadoLivreViewModel(Dto)));
        }
    }
}
