/*
 * Carries one breakdown line of a financial summary: a type and description, a set of stored
 * decimal amounts and the items behind them. The totals are plain settable values, so nothing here
 * checks them against the items.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    public class ResumoFinanceiroDetalheDto
    {
        /// <summary>
        /// Has no initializer, so Tipo and Descricao read null until set.
        /// </summary>
        private string tipo;
        public string Tipo { get { return this.tipo; } set { this.tipo = value; } }

        private string descricao;
        public string Descricao { get { return this.descricao; } set { this.descricao = value; } }

        public decimal Total { get; set; }
        public decimal Seguro { get; set; }
        public decimal Frete { get; set; }
        public decimal Outras { get; set; }
        public decimal Desconto { get; set; }
        public decimal Produto { get; set; }
        public decimal Servico { get; set; }
        public decimal Ipi { get; set; }

        /// <summary>
        /// Defaults to an empty sequence, so enumerating Itens on a fresh instance yields no
        /// elements.
        /// </summary>
        private IEnumerable<ResumoFinanceiroItemDto> itens = Enumerable.Empty<ResumoFinanceiroItemDto>();
        public IEnumerable<ResumoFinanceiroItemDto> Itens { get { return this.itens; } set { this.itens = value; } }
    }
}
