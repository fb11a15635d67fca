/*
 * Builds the summary of a cash shift's check for a report. It loads the shift by its ObjectId text
 * and returns null when none is found. For each payment type it pairs the amount declared at
 * closing with the amount counted at the check. It adds the user, the times of opening, closing
 * and checking, the observation, and both totals.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Log;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class TurnoRelatorioAppService : ITurnoRelatorioAppService
    {
        /// <summary>
        /// The reference must be valid ObjectId text. Otherwise ObjectId.Parse throws before the
        /// repository is queried.
        /// </summary>
        public ResumoConferenciaTurnoDto ObterResumoConferenciaTurno(string turnoReferencia)
        {
            var turno = _turnoRepositoryRead.GetById(ObjectId.Parse(turnoReferencia));

            // A missing shift gives null rather than an empty DTO, so callers must check for it.
            if(turno == null)
                return null;

            // Reads Usuario, TurnoAbertura, TurnoFechamento and TurnoConferencia without null
            // checks, so the shift must already be opened, closed and checked. UsuarioConferiu is
            // the name from the last HistoricoConferencia in the history, and stays null when
            // there is no history or no such entry.
            var dto = new ResumoConferenciaTurnoDto
            {
                Usuario = turno.Usuario.Nome.ToStringEmptyWhenNull(),
                DataHoraAbertura = turno.TurnoAbertura.DataHora,
                DataHoraFechamento = turno.TurnoFechamento.DataHora,
                DataHoraConferencia = turno.TurnoConferencia.DataHora,
                UsuarioConferiu = turno.Historicos?.OfType<HistoricoConferencia>().LastOrDefault()?.NomeUsuario.ToStringEmptyWhenNull(),
                Observacao = turno.TurnoConferencia.Observacao.ToStringEmptyWhenNull(),
                ResumoTurnoLancamentos = new List<ResumoConferenciaTurnoLancamentoDto>
                    {
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            // Twelve rows in a fixed order, from cash through to store credit,
                            // digital wallet and deferred payment. ValorEntregue comes from the
                            // closing and ValorConferido from the check, so a report can compare
                            // them line by line. The two totals below are copied from each
                            // record's own Total, not summed from these rows.
                            Especie = "Dinheiro",
                            ValorEntregue = turno.TurnoFechamento.Dinheiro,
                            ValorConferido = turno.TurnoConferencia.Dinheiro
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Cartão",
                            ValorEntregue = turno.TurnoFechamento.Cartao,
                            ValorConferido = turno.TurnoConferencia.Cartao
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Cheque",
                            ValorEntregue = turno.TurnoFechamento.Cheque,
                            ValorConferido = turno.TurnoConferencia.Cheque
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Vale",
                            ValorEntregue = turno.TurnoFechamento.Vale,
                            ValorConferido = turno.TurnoConferencia.Vale
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Depósito bancário",
                            ValorEntregue = turno.TurnoFechamento.DepositoBancario,
                            ValorConferido = turno.TurnoConferencia.DepositoBancario
                        },

                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="TED",
                            ValorEntregue = turno.TurnoFechamento.Ted,
                            ValorConferido = turno.TurnoConferencia.Ted
                        },

                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="DOC",
                            ValorEntregue = turno.TurnoFechamento.Doc,
                            ValorConferido = turno.TurnoConferencia.Doc
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Vale Presente",
                            ValorEntregue = turno.TurnoFechamento.ValePresente,
                            ValorConferido = turno.TurnoConferencia.ValePresente
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Outras espécies",
                            ValorEntregue = turno.TurnoFechamento.OutrasEspecies,
                            ValorConferido = turno.TurnoConferencia.OutrasEspecies
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Crédito loja",
                            ValorEntregue = turno.TurnoFechamento.CreditoLoja,
                            ValorConferido = turno.TurnoConferencia.CreditoLoja
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Carteira Digital",
                            ValorEntregue = turno.TurnoFechamento.CarteirasDigitais,
                            ValorConferido = turno.TurnoConferencia.CarteirasDigitais
                        },
                        new ResumoConferenciaTurnoLancamentoDto
                        {
                            Especie ="Prazo",
                            ValorEntregue = turno.TurnoFechamento.Prazo,
                            ValorConferido = turno.TurnoConferencia.Prazo
                        }

                    },
                TotalFechamento = turno.TurnoFechamento.Total,
                TotalConferencia = turno.TurnoConferencia.Total
            };
            // The DTO is filled once here; no other state is changed.
            return dto;
        }
    }
}
