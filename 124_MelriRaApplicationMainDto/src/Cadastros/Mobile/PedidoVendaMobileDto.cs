/*
 * Carries an order record as plain data: header fields, decimal totals, dates kept as strings,
 * related records named by string reference fields, and sequences of items and payments. Nothing
 * here computes or checks any value, so callers must fill every field themselves.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class PedidoVendaMobileDto : EntityDto
    {
        public PedidoVendaMobileDto()
        {
        }

        public long Numero { get; set; }
        public bool Cancelado { get; set; }
        public bool ConsumidorFinal { get; set; }
        /// <summary>
        /// Dates travel as strings with no format enforced here; whoever reads them must parse
        /// them.
        /// </summary>
        public string DataEmissao { get; set; } = string.Empty;
        public string PrevisaoEntrega { get; set; } = string.Empty;
        public string Observacoes { get; set; } = string.Empty;
        public string EmpresaReferencia { get; set; } = string.Empty;
        public string UsuarioReferencia { get; set; } = string.Empty;
        public string DepartamentoReferencia { get; set; } = string.Empty;
        public string ClienteReferencia { get; set; } = string.Empty;
        public string VendedorReferencia { get; set; } = string.Empty;
        public string TabelaPrecoReferencia { get; set; } = string.Empty;
        public string FormaPagamentoReferencia { get; set; } = string.Empty;

        /// <summary>
        /// Totals are plain settable values, and nothing recomputes Total from the items or
        /// discounts, so callers must keep them consistent.
        /// </summary>
        public decimal TotalProdutos { get; set; }
        public decimal DescontoProdutos { get; set; }
        public decimal DescontoTotal { get; set; }
        public decimal TotalDesconto { get; set; }
        public decimal Total { get; set; }

        public int EspeciePagamentoCodigo { get; set; }

        /// <summary>
        /// Defaults are empty sequences, so a new instance enumerates as zero items; a caller can
        /// still assign null.
        /// </summary>
        public IEnumerable<PedidoVendaItemMobileDto> Itens { get; set; } = Enumerable.Empty<PedidoVendaItemMobileDto>();
        public IEnumerable<ParcelaMobileDto> Pagamentos { get; set; } = Enumerable.Empty<ParcelaMobileDto>();

        public bool OrigemPedirMenu { get; set; }
    }
}
