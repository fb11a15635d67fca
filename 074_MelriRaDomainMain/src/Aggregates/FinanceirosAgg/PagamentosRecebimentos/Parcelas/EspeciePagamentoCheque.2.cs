/*
 * Constructs the cheque payment kind. The base receives a new receiving-side Cheque value object,
 * code 4, label "Cheque" and the flag true, while the domain Cheque passed in is kept on the
 * Cheque property.
 */
using System.Diagnostics;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using ChequeRecebimento = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos.Cheque;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public partial class EspeciePagamentoCheque : EspeciePagamento
    {
        #region .: CONSTRUTORES :.

        /// <summary>
        /// Construtor da espécie de pagamento em cheque
        /// </summary>
        public EspeciePagamentoCheque(Cheque cheque) : base(new ChequeRecebimento(), 4, "Cheque", true)
        {
            Cheque = cheque;
        }
        #endregion
        #region .: PROPRIEDADES :.

        #endregion
    }
}
