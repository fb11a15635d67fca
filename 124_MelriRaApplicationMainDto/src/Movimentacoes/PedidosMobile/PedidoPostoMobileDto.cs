/*
 * Declares two plain classes with no serialization attributes: an order with person fields, a
 * note, items and ItemPagamentoMobileDto payments. Both collections start as Enumerable.Empty, so
 * they can be enumerated without null checks. If a lazy query is assigned instead, it runs again
 * on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    public class PedidoPostoItemMobileDto
    {
        public string AbastecimentoReferencia { get; set; } = string.Empty;
        /// <summary>
        /// Total is not checked against the payments anywhere in this class.
        /// </summary>
        public decimal Total { get; set; }
    }
    
    public class PedidoPostoMobileDto
    {
        public string Id { get; set; } = string.Empty;
        public string PessoaReferencia { get; set; } = string.Empty;
        public string PessoaNome { get; set; } = string.Empty;
        public string PessoaDocumento { get; set; } = string.Empty;
        public string Observacao { get; set; } = string.Empty;
        public IEnumerable<PedidoPostoItemMobileDto> Itens { get; set; } = Enumerable.Empty<PedidoPostoItemMobileDto>();
        public IEnumerable<ItemPagamentoMobileDto> Pagamentos { get; set; } = Enumerable.Empty<ItemPagamentoMobileDto>();
    }
}
