/*
 * Lets a movimentacao report its SituacaoMovimentacao and be moved to a pending state, given a
 * Historico.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface ITornarPendente
    {
        SituacaoMovimentacao Situacao { get; }
        void TornarPendente(Historico historico);
    }
}
