/*
 * Represents one dated cash-flow entry: the amounts to receive and to pay, their corrected
 * counterparts, and the net Saldo. All values are readonly and are fixed when the object is
 * constructed.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa
{
	public class FluxoCaixaItemBase
    {
        #region Propriedades

        private readonly DateTime _data;
        public virtual DateTime Data => _data;

        private readonly decimal _receber;
        public virtual decimal Receber => _receber;

        private readonly decimal _receberCorrigido;
        public virtual decimal ReceberCorrigido => _receberCorrigido;

        private readonly decimal _pagar;
        public virtual decimal Pagar => _pagar;

        private readonly decimal _pagarCorrigido;
        public virtual decimal PagarCorrigido => _pagarCorrigido;

        /// <summary>
        /// Uses only the uncorrected amounts, so ReceberCorrigido and PagarCorrigido never affect
        /// it; for example, Receber 500.00 and Pagar 200.50 give 299.50.
        /// </summary>
        public virtual decimal Saldo => HelperDecimal.ArredondarParaDuasCasasDecimais(Receber - Pagar);

        #endregion

        public FluxoCaixaItemBase(DateTime data, decimal receber, decimal receberCorrigido, decimal pagar, decimal pagarCorrigido)
        {
            _data = data;

            _receber = receber;

            _receberCorrigido = receberCorrigido;

            _pagar = pagar;

            _pagarCorrigido = pagarCorrigido;
        }

        /// <summary>
        /// Leaves every amount at zero and Data at DateTime.MinValue.
        /// </summary>
        public FluxoCaixaItemBase()
        {
        }
    }
}
