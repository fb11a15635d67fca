/*
 * Summarizes an account's cash flow: current balance, amounts to receive and to pay, and the
 * receipts and payments behind them. SaldoFinal is stored rather than derived on each read. It
 * reflects the other totals only after CalcularSaldoFinal runs, and it goes stale if they change
 * later until the method is called again. Both collections start as empty sequences, and their
 * setters pass values to CleanCheckNull.ThrowIfPropertyIsNull.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    public class FluxoContaDto
    {
        private IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoDto> recebimentos = Enumerable.Empty<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoDtoNull>();
        private IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto> pagamentos = Enumerable.Empty<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDtoNull>();
        public decimal SaldoAtual { get; set; }
        public decimal Receber { get; set; }
        public decimal Pagar { get; set; }
        public decimal SaldoFinal { get; set; }
        public IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoDto> Recebimentos
        {
            get { return recebimentos; }
            set
            {
                NullGuard.CleanCheckNull.ThrowIfPropertyIsNull(value);
                recebimentos = value;
            }
        }
        public IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto> Pagamentos
        {
            get { return pagamentos; }
            set
            {
                NullGuard.CleanCheckNull.ThrowIfPropertyIsNull(value);
                pagamentos = value;
            }
        }
        public FluxoContaDto CalcularSaldoFinal()
        {
            // Payables subtract and receivables add: with 1000 current, 300 to pay and 200 to
            // receive, the result is 900. Returning this lets the call be chained after setting
            // the totals.
            SaldoFinal = SaldoAtual - Pagar + Receber;
            return this;
        }
    }
}
