/*
 * Form for one e-commerce order; on construction it passes a single tab to AdicionarProjetarAbas,
 * with a view model built from the base class's Dto.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;

namespace Otus.Modulo.PedidosEcommerce.ViewModels
{
    public class PedidoEcommerceFormulario : FormularioEntity<PedidoEcommerce>
    {
        public PedidoEcommerceFormulario(PedidoEcommerce dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new PedidoEcommerceAbaViewModel(new PedidoEcommerceViewModel(Dto)));
        }
    }
}
