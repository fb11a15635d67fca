/*
 * Cheque payment kind that adds only a reference to the Cheque it was paid with. That reference is
 * settable from derived code alone.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public partial class EspeciePagamentoCheque : EspeciePagamento
    {
        #region Virtual attributes

        public virtual Cheques.Cheque Cheque { get; protected set; }

        #endregion
    }
}
