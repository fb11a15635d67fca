/*
 * Maps recurrence history entries between HistoricoRecorrencia and HistoricoRecorrenciaDto, using
 * the subtype HistoricoRecorrenciaDtoNull for missing entries and empty results.
 * AgendamentoProjection calls these methods for its Recorrencias list in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class HistoricoProjection
    {
        public static HistoricoRecorrenciaDto ProjectedAsDto(this HistoricoRecorrencia historico)
        {
            // A null entry becomes a HistoricoRecorrenciaDtoNull. NomeUsuario is lower-cased and
            // then passed to PrimeiraLetraMaiuscula, and a null name gives string.Empty through ?.
            // and ??.
            if (historico != null)
                return new HistoricoRecorrenciaDto
                       {
                           Descricao = historico.Descricao.ToStringEmptyWhenNull(),
                           NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                           DataHora = historico.Data
                       };
            return new HistoricoRecorrenciaDtoNull();
        }

        public static IEnumerable<HistoricoRecorrenciaDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoRecorrencia> historicos)
        {
            List<HistoricoRecorrencia> listHistoricoRecorrencia = historicos.ToListEmptyWhenNull();
            if (!listHistoricoRecorrencia.Any())
            {
                // An empty sequence of the null subtype is returned as the base element type
                // through IEnumerable covariance.
                IEnumerable<HistoricoRecorrenciaDto> value =
                    System.Linq.Enumerable.Empty<HistoricoRecorrenciaDtoNull>();
                return value;
            }

            return listHistoricoRecorrencia.Select(ProjectedAsDto);
        }

        public static HistoricoRecorrencia Morfar(this HistoricoRecorrenciaDto dto)
        {
            // Only the user name and description are rebuilt; the DTO's DataHora is not passed to
            // the builder.
            return HistoricoRecorrencia.Criar()
                                       .ComNomeUsuario(dto.NomeUsuario)
                                       .ComDescricao(dto.Descricao)
                                       .Build();
        }

        public static IEnumerable<HistoricoRecorrencia> MorfarCollection(this IEnumerable<HistoricoRecorrenciaDto> historicosDto)
        {
            // The list is built only for the Any check. Select then runs over the original
            // sequence, which is enumerated again when the result is read.
            if (historicosDto.ToListEmptyWhenNull().Any())
                return historicosDto.Select(Morfar);

            return System.Linq.Enumerable.Empty<HistoricoRecorrencia>();
        }
    }
}
