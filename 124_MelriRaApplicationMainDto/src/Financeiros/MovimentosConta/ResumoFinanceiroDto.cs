/*
 * Gathers a financial summary: headline amounts, the items behind them, and two breakdowns,
 * Origens and Naturezas, that share the same detail shape. Every member is virtual, so a derived
 * class can override reads with fixed values. All amounts are stored as given, and no member
 * recomputes Total from the parts or from the lists.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    public class ResumoFinanceiroDto
    {
        /// <summary>
        /// Without an initializer this reads null until assigned, unlike the empty-string defaults
        /// in ResumoFinanceiroItemBaseDto.
        /// </summary>
        private string tipo;
        public virtual string Tipo { get { return this.tipo; } set { this.tipo = value; } }

        private string descricao;
        public virtual string Descricao { get { return this.descricao; } set { this.descricao = value; } }

        public virtual decimal Total { get; set; }
        public virtual decimal Frete { get; set; }
        public virtual decimal Outras { get; set; }
        public virtual decimal Desconto { get; set; }
        public virtual decimal Seguro { get; set; }
        /// <summary>
        /// Juro and Multa have no counterpart in ResumoFinanceiroDetalheDto, so per-detail lines
        /// carry fewer amount fields than this summary.
        /// </summary>
        public virtual decimal Juro { get; set; }
        public virtual decimal Multa { get; set; }
        public virtual decimal Produto { get; set; }
        public virtual decimal Servico { get; set; }
        public virtual decimal Ipi { get; set; }

        private IEnumerable<ResumoFinanceiroItemDto> itens = Enumerable.Empty<ResumoFinanceiroItemDto>();
        public virtual IEnumerable<ResumoFinanceiroItemDto> Itens { get { return this.itens; } set { this.itens = value; } }

        /// <summary>
        /// Origens and Naturezas start empty and hold the same detail type, so one list's lines
        /// look the same as the other's.
        /// </summary>
        private IEnumerable<ResumoFinanceiroDetalheDto> origens = Enumerable.Empty<ResumoFinanceiroDetalheDto>();
        public virtual IEnumerable<ResumoFinanceiroDetalheDto> Origens { get { return this.origens; } set { this.origens = value; } }

        private IEnumerable<ResumoFinanceiroDetalheDto> naturezas = Enumerable.Empty<ResumoFinanceiroDetalheDto>();
        public virtual IEnumerable<ResumoFinanceiroDetalheDto> Naturezas { get { return this.naturezas; } set { this.naturezas = value; } }
    }
}
