/*
 * Carries one order for a mobile restaurant panel, with its table or account numbers, status,
 * customer and items. The item details come from ItemPedidoRestauranteDto.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class PedidoPainelRestauranteMobileDto
    {
        public string NumeroPedido { get; set; } = string.Empty;
        public bool Delivery { get; set; }
        public long NumeroMesaConta { get; set; }
        public int NumeroMesa { get; set; }
        /// <summary>
        /// Unlike the item type, this date and time is kept as preformatted text.
        /// </summary>
        public string DataHora { get; set; } = string.Empty;
        public string Situacao { get; set; } = string.Empty;
        public string PessoaNome { get; set; } = string.Empty;
        public IEnumerable<ItemPedidoRestauranteDto> Itens { get; set; } = Enumerable.Empty<ItemPedidoRestauranteDto>();
    }
}
