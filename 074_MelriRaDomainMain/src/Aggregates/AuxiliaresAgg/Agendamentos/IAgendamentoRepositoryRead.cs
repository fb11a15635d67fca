/*
 * Read contract that yields the sequence of Agendamento entries used for notification.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos
{
    public interface IAgendamentoRepositoryRead
    {
        IEnumerable<Agendamento> ObterAgendamentosNotificacao();
    }
}
