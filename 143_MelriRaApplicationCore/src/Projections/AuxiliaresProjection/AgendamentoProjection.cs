/*
 * Converts Agendamento entities to and from AgendamentoDto, the full form that carries animal,
 * notification, recurrence and series fields. ProjectedAsDto fills the DTO from the entity, then
 * hands it to a second ProjectedAsDto overload that also takes the entity, and casts that call's
 * result back to AgendamentoDto. Morfar runs the fluent Agendamento builder and converts the
 * nested recurrence history through HistoricoProjection. The collection method returns a deferred
 * Select, so mapping happens on enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class AgendamentoProjection
    {
        public static AgendamentoDto ProjectedAsDto(this Agendamento agendamento)
        {
            // Id and DataHoraNotificar are not set in this initializer, though Morfar reads both
            // from the DTO; the follow-up call below receives the entity and runs afterwards.
            // Recorrencias maps through HistoricoProjection when the entity has a list. A null
            // list becomes an empty List<HistoricoRecorrenciaDtoNull>, accepted through
            // IEnumerable covariance, so the DTO does not hold null there.
            var dto = new AgendamentoDto
                      {
                          UsuarioNome = agendamento.UsuarioNome.ToStringEmptyWhenNull(),
                          Assunto = agendamento.Assunto.ToStringEmptyWhenNull(),
                          Observacao = agendamento.Observacao.ToStringEmptyWhenNull(),
                          PessoaNome = agendamento.PessoaNome.ToStringEmptyWhenNull(),
                          AnimalNome = agendamento.AnimalNome.ToStringEmptyWhenNull(),
                          AnimalReferencia = agendamento.AnimalReferencia.ToStringEmptyWhenDefault(),
                          Telefone = agendamento.Telefone.ToStringEmptyWhenNull(),
                          PosVendaMovimentacaoReferencia = agendamento.PosVendaMovimentacaoReferencia.ToStringEmptyWhenDefault(),
                          DataHoraFinal = agendamento.DataHoraFinal,
                          EmpresaReferencia = agendamento.EmpresaReferencia.ToStringEmptyWhenDefault(),
                          Status = agendamento.Status,
                          Label = agendamento.Label,
                          UsuarioReferencia = agendamento.UsuarioReferencia.ToStringEmptyWhenDefault(),
                          PessoaReferencia = agendamento.PessoaReferencia.ToStringEmptyWhenDefault(),
                          DataHoraInicial = agendamento.DataHoraInicial,
                          Cancelado = agendamento.Cancelado,
                          MovimentacaoReferencia = agendamento.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                          Notificar = agendamento.Notificar,
                          MinutosParaNotificar = agendamento.MinutosParaNotificar,
                          DavOsGerado = agendamento.DavOsGerado,
                          VendedorNome = agendamento.VendedorNome.ToStringEmptyWhenNull(),
                          Recorrencias = agendamento.Recorrencias?.ProjectedAsCollectionDto() ??
                                         new List<HistoricoRecorrenciaDtoNull>(),
                          SerieReferencia = agendamento.SerieReferencia.ToStringEmptyWhenDefault(),
                          SeriePosicao = agendamento.SeriePosicao,
                          SerieTotal = agendamento.SerieTotal
                      };

            // The explicit cast requires the second ProjectedAsDto to return an AgendamentoDto at
            // run time, or it throws InvalidCastException. Any property that call assigns
            // overrides the value set in the initializer above.
            return (AgendamentoDto)dto
                                  .ProjectedAsDto(agendamento);
        }

        public static IEnumerable<AgendamentoDto> ProjectedAsCollectionDto(this IEnumerable<Agendamento> agendamentos)
        {
            var listAgendamentos = agendamentos.ToListEmptyWhenNull();
            // An empty list yields a typed empty sequence; otherwise ProjectedAsDto runs for each
            // item on every enumeration.
            if (listAgendamentos.Any())
                return listAgendamentos.Select(ProjectedAsDto);
            return System.Linq.Enumerable.Empty<AgendamentoDto>();
        }

        public static Agendamento Morfar(this AgendamentoDto dto)
        {
            // Each builder step before Build sets one value from the DTO, and Build produces the
            // entity. VendedorNome alone is normalized to empty with ToStringEmptyWhenNull, while
            // the other strings pass through as received. Recorrencias goes through
            // MorfarCollection, which keeps only the user name and description of each history
            // entry.
            return Agendamento.Criar()
                              .ComId(dto.Id)
                              .ComEmpresaReferencia(dto.EmpresaReferencia)
                              .ComUsuarioReferencia(dto.UsuarioReferencia)
                              .ComUsuarioNome(dto.UsuarioNome)
                              .ComDataHoraInicial(dto.DataHoraInicial)
                              .ComDataHoraFinal(dto.DataHoraFinal)
                              .ComPessoaReferencia(dto.PessoaReferencia)
                              .ComPessoaNome(dto.PessoaNome)
                              .ComAnimalReferencia(dto.AnimalReferencia)
                              .ComAnimalNome(dto.AnimalNome)
                              .ComTelefone(dto.Telefone)
                              .ComPosVendaMovimentacaoReferencia(dto.PosVendaMovimentacaoReferencia)
                              .ComAssunto(dto.Assunto)
                              .ComObservacao(dto.Observacao)
                              .ComLabel(dto.Label)
                              .ComStatus(dto.Status)
                              .ComCancelado(dto.Cancelado)
                              .ComMovimentacaoReferencia(dto.MovimentacaoReferencia)
                              .ComNotificar(dto.Notificar)
                              .ComMinutosParaNotificar(dto.MinutosParaNotificar)
                              .ComDataHoraNotificar(dto.DataHoraNotificar)
                              .ComDavOsGerado(dto.DavOsGerado)
                              .ComVendedorNome(dto.VendedorNome.ToStringEmptyWhenNull())
                              .ComRecorrencias(dto.Recorrencias.MorfarCollection())
                              .ComSerieReferencia(dto.SerieReferencia)
                              .ComSeriePosicao(dto.SeriePosicao)
                              .ComSerieTotal(dto.SerieTotal)
                              .Build();
        }
    }
}
