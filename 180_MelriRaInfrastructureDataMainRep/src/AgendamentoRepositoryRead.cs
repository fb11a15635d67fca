/*
 * Finds the scheduled items whose notification is due. It combines the PorNotificar specification
 * with the current minute through PorDataHoraNotificacao, runs the result through the inherited
 * Find, and returns the matches ordered by DataHoraInicial.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
    using Core;
    using Core.Specification;
    using System.Linq;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Data.Core.Interfaces;
    using System;

    public class AgendamentoRepositoryRead :
    RepositoryRead<Agendamento>, IAgendamentoRepositoryRead
    {
        #region Methods

        public System.Collections.Generic.IEnumerable<Agendamento> ObterAgendamentosNotificacao()
        {
            // Seconds and smaller units are dropped, so a call at 14:05:37.8 compares against
            // 14:05:00.
            DateTime DataHoraAtual = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);

            Specification<Agendamento> specification =
                AgendamentoSpecification.PorDataHoraNotificacao(AgendamentoSpecification.PorNotificar(), DataHoraAtual);

            // OrderBy is deferred, so the sort runs whenever the caller enumerates the returned
            // sequence.
            var resultado = Find(specification).ToListEmptyWhenNull().OrderBy(x => x.DataHoraInicial);

            return resultado;
        }

        #endregion
    }
}
