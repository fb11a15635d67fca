/*
 * An order shape without serialization attributes that shares the person fields and
 * ItemPagamentoMobileDto payments with PedidoPostoMobileDto. It has no item list; instead it holds
 * a long NumeroMesaConta and a decimal Acrescimo, both zero when unset.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    public class PedidoRestauranteMobileDto
    {
        public string Id { get; set; } = string.Empty;
        public string PessoaReferencia { get; set; } = string.Empty;
        public string PessoaNome { get; set; } = string.Empty;
        public string PessoaDocumento { get; set; } = string.Empty;
        public string NomeUsuario { get; set; } = string.Empty;
        public long NumeroMesaConta { get; set; }
        public decimal Acrescimo { get; set; }
        public IEnumerable<ItemPagamentoMobileDto> Pagamentos { get; set; } = Enumerable.Empty<ItemPagamentoMobileDto>();
    }
}
