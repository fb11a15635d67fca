/*
 * Converts Agendamento entities to and from the mobile DTO, in which dates travel as formatted
 * strings rather than DateTime values. Outbound, references go through ToStringEmptyWhenDefault
 * and text through ToStringEmptyWhenNull. Inbound, MorfarMobile feeds the DTO values into the
 * Agendamento builder chain, which ends with Build. The mobile DTO carries fewer fields than
 * AgendamentoDto, so animal, notification, recurrence and series data are neither sent nor rebuilt
 * here.
 */
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class AgendamentoMobileProjection
    {
        public static AgendamentoMobileDto ProjectedAsMobileDto(this Agendamento agendamento)
        {
            // Ativo is always true in the output, whatever the entity holds. Both dates use the
            // custom format dd/MM/yyyy HH:mm: two-digit day and month, four-digit year, then
            // 24-hour hour and minute. The '/' and ':' are replaced by the current culture's
            // separators, and seconds are dropped.
            return new AgendamentoMobileDto
            {
                Id = agendamento.Id.ToStringEmptyWhenDefault(),
                Ativo = true,
                UsuarioNome = agendamento.UsuarioNome.ToStringEmptyWhenNull(),
                Assunto = agendamento.Assunto.ToStringEmptyWhenNull(),
                Observacao = agendamento.Observacao.ToStringEmptyWhenNull(),
                PessoaNome = agendamento.PessoaNome.ToStringEmptyWhenNull(),
                Telefone = agendamento.Telefone.ToStringEmptyWhenNull(),
                PosVendaMovimentacaoReferencia = agendamento.PosVendaMovimentacaoReferencia.ToStringEmptyWhenDefault(),
                DataHoraFinal = agendamento.DataHoraFinal.ToString("dd/MM/yyyy HH:mm"),
                DataHoraInicial = agendamento.DataHoraInicial.ToString("dd/MM/yyyy HH:mm"),
                EmpresaReferencia = agendamento.EmpresaReferencia.ToStringEmptyWhenDefault(),
                Status = agendamento.Status,
                Label = agendamento.Label,
                UsuarioReferencia = agendamento.UsuarioReferencia.ToStringEmptyWhenDefault(),
                PessoaReferencia = agendamento.PessoaReferencia.ToStringEmptyWhenDefault(),
                Cancelado = agendamento.Cancelado
            };
        }

        public static System.Collections.Generic.IEnumerable<AgendamentoMobileDto> ProjectedAsMobileCollectionDto(this System.Collections.Generic.IEnumerable<Agendamento> agendamentos)
        {
            var listAgendamentos = agendamentos.ToListEmptyWhenNull();
            // An empty list yields Enumerable.Empty; otherwise projection is deferred until the
            // result is enumerated.
            if (listAgendamentos.Any())
                return listAgendamentos.Select(ProjectedAsMobileDto);
            return System.Linq.Enumerable.Empty<AgendamentoMobileDto>();
        }

        public static Agendamento MorfarMobile(this AgendamentoMobileDto dto)
        {
            // The date strings go back through TryToDateTime, so they need to be in the form
            // ProjectedAsMobileDto writes them, and a round trip loses seconds. Ativo is not
            // passed to the builder.
            return Agendamento.Criar()
                              .ComId(dto.Id)
                              .ComEmpresaReferencia(dto.EmpresaReferencia)
                              .ComUsuarioReferencia(dto.UsuarioReferencia)
                              .ComUsuarioNome(dto.UsuarioNome)
                              .ComDataHoraInicial(dto.DataHoraInicial.TryToDateTime())
                              .ComDataHoraFinal(dto.DataHoraFinal.TryToDateTime())
                              .ComPessoaReferencia(dto.PessoaReferencia)
                              .ComPessoaNome(dto.PessoaNome)
                              .ComTelefone(dto.Telefone)
                              .ComPosVendaMovimentacaoReferencia(dto.PosVendaMovimentacaoReferencia)
                              .ComAssunto(dto.Assunto)
                              .ComObservacao(dto.Observacao)
                              .ComLabel(dto.Label)
                              .ComStatus(dto.Status)
                              .ComCancelado(dto.Cancelado)
                              .Build();
        }
    }
}
