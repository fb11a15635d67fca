/*
 * Builds the correction-letter form from its DTO and registers a single main-data tab, whose view
 * model is built over the form's own Dto.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.CartasCorrecao
{
    public class CartaCorrecaoCTeFormulario : FormularioEntity<CartaCorrecaoCTeDto>
    {
        public CartaCorrecaoCTeFormulario(CartaCorrecaoCTeDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new CartaCorrecaoCTeAbaViewModel(new CartaCorrecaoCTeViewModel(Dto)));
        }
    }
}
