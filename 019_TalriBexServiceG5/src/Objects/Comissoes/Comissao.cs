/*
 * Data record for a Comissao on a PessoaId: BaseCalculo, PercentualComissao, a
 * SituacaoPagarReceber status, and receipt date and amount.
 */
using System;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Comissoes
{
    public class Comissao
    {
        public int Id { get; set; }
        public DateTime DataInclusao { get; set; }
        public int PessoaId { get; set; }
        public decimal BaseCalculo { get; set; }
        /// <summary>
        /// The class computes nothing from BaseCalculo and PercentualComissao; both are plain
        /// stored decimals.
        /// </summary>
        public decimal PercentualComissao { get; set; }
        public SituacaoPagarReceber Status { get; set; }
        public int PagarReceberId { get; set; }
        public int PagarReceberOrigemId { get; set; }
        public DateTime? DataRecebimento { get; set; }
        public decimal ValorRecebido { get; set; }
        public int MovimentacaoId { get; set; }
    }
}
