/*
 * Reversal movement that keeps the id of the movement it reverses. That id can only be set from
 * this class or a subclass.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta {
    public class LancamentoManualEstorno : MovimentoConta {
        public virtual ObjectId ReferenciaLancamentoOrigem { get; protected set; }


        public LancamentoManualEstorno()
        {
            Historico = string.Format("Número: {0} - Estorno do Lançamento: ", Codigo);
        }
    }
}
