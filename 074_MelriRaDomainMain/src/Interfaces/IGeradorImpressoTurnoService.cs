/*
 * Builds the printed shift texts as sequences of strings: the full shift close, a conference
 * report that also takes agreement and cancellation totals, a summary report, and the slip for a
 * cash supply or withdrawal.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Domain.Main.Interfaces
{
    public interface IGeradorImpressoTurnoService
    {
        IEnumerable<string> ObterRelatorioFechamentoDeTurno(TurnoDto turnoDto);
        IEnumerable<string> ObterRelatorioConferenciaFechamentoDeTurno(ConferenciaTurnoDto conferenciaTurno,
            TotalConvenioTurnoDto totalConvenioTurno, TotalCanceladasTurnoDto totalCanceladasTurno,
            bool imprimirItensVendidosFechamentoTurno);
        /// <summary>
        /// The three Booleans choose whether sold items, term movements and manual entries appear
        /// in the summary.
        /// </summary>
        IEnumerable<string> ObterRelatorioResumoFechamentoDeTurno(TurnoDto turnoDto,
            ConferenciaTurnoSinteticoDto conferenciaTurno, bool imprimirItens, bool imprimirMovimentacoesPrazo,
            bool imprimirLancamentosManuais);
        IEnumerable<string> RetornarImpressoSuprimentoSangria(decimal valor, string titulo, string observacao, string nomeUsuario);
    }
}
