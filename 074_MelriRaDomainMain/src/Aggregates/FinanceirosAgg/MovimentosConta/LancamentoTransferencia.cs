/*
 * Transfer movement with no fields of its own. It only sets its history text from Codigo when it
 * is constructed.
 */
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta {
    public class LancamentoTransferencia : MovimentoConta {
        public LancamentoTransferencia()
        {
            Historico = string.Format("Número: {0} - Lançamento Transferência", Codigo);
        }
    }
}
