/*
 * Exposes the Tickets of a movimentacao as a read-only sequence of strings.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface IMovimentacaoTicket
    {
        IEnumerable<string> Tickets { get; }
    }
}
