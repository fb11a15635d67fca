/*
 * Extends a cash-flow entry with a balance carried over from before and the running final balance.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa
{
	public class FluxoCaixaItem : FluxoCaixaItemBase
    {
        #region Propriedades

        private readonly decimal _saldoAnterior;
        public virtual decimal SaldoAnterior => _saldoAnterior;
        /// <summary>
        /// Adds the carried-over balance to the day's Saldo and rounds the sum; for example, 100.00
        /// plus -30.00 gives 70.00.
        /// </summary>
        public virtual decimal SaldoFinal => HelperDecimal.ArredondarParaDuasCasasDecimais(SaldoAnterior + Saldo);

        #endregion

        public FluxoCaixaItem()
        {
        }
    }
}
