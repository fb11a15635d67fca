/*
 * Contract for shift reports keyed by shift reference: a summary, full and synthetic conference
 * views and a conference summary. It also gives a per-user conference list over a date range, and
 * withdrawals and supplies over a period.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ITurnoRelatorioAppService
    {
        ResumoTurnoDto ObterResumoTurno(string turnoReferencia);
        ConferenciaTurnoDto ObterConferenciaTurno(string turnoReferencia);
        List<ConferenciaTurnoDto> ObterListaConferenciaTurno(string usuarioReferencia, DateTime dataInicial, DateTime dataFinal);
        ConferenciaTurnoSinteticoDto ObterConferenciaTurnoSintetico(string turnoReferencia);
        /// <summary>
        /// Takes only dates, with no user or shift filter.
        /// </summary>
        IEnumerable<SangriasSuprimentosPeriodoDto> ObterSangriasSuprimentosPeriodo(DateTime dataInicial, DateTime dataFinal);
        ResumoConferenciaTurnoDto ObterResumoConferenciaTurno(string turnoReferencia);
    }
}
