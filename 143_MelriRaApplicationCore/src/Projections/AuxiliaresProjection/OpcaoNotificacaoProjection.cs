/*
 * Maps notification options between OpcaoNotificacao and OpcaoNotificacaoDto, one at a time and as
 * sequences. Each collection method reuses the single-item mapping through Select.
 */
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.OpcoesNotificacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class OpcaoNotificacaoProjection
    {
        public static OpcaoNotificacaoDto ProjectedAsDto(this OpcaoNotificacao opcaoNotificacao)
        {
            var opcaoNotificacaoDto = new OpcaoNotificacaoDto()
            {
                Id = opcaoNotificacao.Id.ToStringEmptyWhenDefault(),
                Texto = opcaoNotificacao.Texto.ToStringEmptyWhenNull(),
                MostrarQuantidade = opcaoNotificacao.MostrarQuantidade
            };

            return opcaoNotificacaoDto;
        }

        public static IEnumerable<OpcaoNotificacaoDto> ProjectedAsCollectionDto(this IEnumerable<OpcaoNotificacao> opcoesNotificacao)
        {
            var source = opcoesNotificacao.ToListEmptyWhenNull();

            // A null or empty input yields an empty sequence. Otherwise the Select is deferred, so
            // each DTO is built only when the result is enumerated.
            if (!source.Any()) return Enumerable.Empty<OpcaoNotificacaoDto>();

            return source.Select(ProjectedAsDto);
        }

        public static OpcaoNotificacao Morfar(this OpcaoNotificacaoDto opcaoNotificacaoDto)
        {
            // Criar takes the text and the flag first and the Id last.
            return OpcaoNotificacao.Criar(opcaoNotificacaoDto.Texto, opcaoNotificacaoDto.MostrarQuantidade, opcaoNotificacaoDto.Id);
        }

        public static IEnumerable<OpcaoNotificacao> MorfarCollection(this IEnumerable<OpcaoNotificacaoDto> dtos)
        {
            // Unlike ProjectedAsCollectionDto, this method has no null guard, so a null dtos makes
            // Select throw ArgumentNullException.
            return dtos.Select(Morfar);
        }
    }
}
