/*
 * Flattened quote for reports: number, customer name and document, status text, dates and item
 * rows. The cost and sale totals are derived from the rows.
 */
namespace MelriRa.Application.Main.Dto.Industrias.Orcamentos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class OrcamentoIndustriaRelatorioDto
    {
        public long Numero { get; set; }

        public string PessoaNome { get; set; } = string.Empty;

        public string PessoaDocumento { get; set; } = string.Empty;

        public string Situacao { get; set; } = string.Empty;

        /// <summary>
        /// Both totals are re-summed from Itens on each read and are 0 with no items. For example,
        /// items costing 10 and 15 give 25.
        /// </summary>
        public decimal CustoTotal => this.Itens.Sum(x => x.ProdutoProduzidoPrecoCusto);

        public decimal VendaTotal => this.Itens.Sum(x => x.ProdutoProduzidoPrecoVenda);

        /// <summary>
        /// Assigned directly and never checked against the item sums above.
        /// </summary>
        public decimal Total { get; set; }

        public DateTime DataHoraEmissao { get; set; } = DateTime.MinValue;

        public DateTime DataHoraValidade { get; set; } = DateTime.MinValue;

        public IEnumerable<OrcamentoIndustriaRelatorioItemDto> Itens { get; set; } = Enumerable.Empty<OrcamentoIndustriaRelatorioItemDto>();
    }
}
