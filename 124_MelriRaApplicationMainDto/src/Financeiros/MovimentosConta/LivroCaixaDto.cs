/*
 * Holds one account's cash-book figures: three stored balances, the account text and its
 * movements, with nothing here computing the balances from the movements.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    public class LivroCaixaDto
    {
        public decimal SaldoInicial { get; set; }
        public decimal SaldoFinal { get; set; }
        public decimal SaldoAtual { get; set; }

        private string conta = string.Empty;
        public string Conta { get { return this.conta; } set { this.conta = value; } }

        /// <summary>
        /// Starts as an empty sequence, so a new instance lists zero movements rather than null.
        /// </summary>
        private IEnumerable<LivroCaixaMovimentoDto> movimentosConta = Enumerable.Empty<LivroCaixaMovimentoDto>();
        public IEnumerable<LivroCaixaMovimentoDto> MovimentosConta { get { return this.movimentosConta; } set { this.movimentosConta = value; } }
    }
}
