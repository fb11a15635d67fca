/*
 * One dated row of a mobile cash-flow report, with amounts to receive and pay plus balances that
 * are stored here rather than computed.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class FluxoCaixaItemMobileDto
    {
        public string Data { get; set; } = string.Empty;
        public decimal Receber { get; set; }
        public decimal Pagar { get; set; }
        public decimal Saldo { get; set; }
        public decimal SaldoAnterior { get; set; }
        public decimal SaldoFinal { get; set; }
    }
}
