/*
 * Exposes the Volumes of a movimentacao as a read-only sequence; IMovimentacaoVeiculoTransporte
 * inherits this member.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface IMovimentacaoVolume
    {
        IEnumerable<Volume> Volumes { get; }
    }
}
