/*
 * Converts production-order history entries between the domain HistoricoIndustria aggregate and
 * HistoricoIndustriaDto, in both directions, as extension methods. The situation field is handed
 * to SituacaoMovimentacaoProjection each way. The collection method reuses the single-item
 * projection for every entry.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;
using System.Collections.Generic;
using Dto = MelriRa.Application.Main.Dto;
using Domain = MelriRa.Domain.Main;
using MovimentacoesProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao
{
    public static class HistoricoOrdemProducaoProjection
    {
        public static Dto.Industrias.OrdensProducao.HistoricoIndustriaDto ProjectedAsDto(this Domain.Aggregates.IndustriasAgg.OrdensProducao.HistoricoIndustria historicoIndustria)
        {
            // A null source gives a null DTO rather than an empty instance, so callers must handle
            // null results.
            if (historicoIndustria.IsNull()) { return null; }

            return new Dto.Industrias.OrdensProducao.HistoricoIndustriaDto
            {
                Situacao = MovimentacoesProjection.SituacaoMovimentacaoProjection.ProjectedAsDto(historicoIndustria.Situacao),
                Observacao = historicoIndustria.Observacao.ToStringEmptyWhenNull(),
                NomeUsuario = historicoIndustria.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataHora = historicoIndustria.DataHora,
                DataHoraInicio = historicoIndustria.DataHoraInicio
            };
        }

        public static IEnumerable<Dto.Industrias.OrdensProducao.HistoricoIndustriaDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Aggregates.IndustriasAgg.OrdensProducao.HistoricoIndustria> itens)
        {
            var itensDomain = itens.ToListEmptyWhenNull();

            if(!itensDomain.Any()) { return Enumerable.Empty<Dto.Industrias.OrdensProducao.HistoricoIndustriaDto>(); }

            // Select is not materialised, so each enumeration of the returned sequence runs
            // ProjectedAsDto again over the list.
            var result = itensDomain.Select(ProjectedAsDto);

            return result;
        }

        public static Domain.Aggregates.IndustriasAgg.OrdensProducao.HistoricoIndustria Morfar(this Dto.Industrias.OrdensProducao.HistoricoIndustriaDto historicoIndustriaDto)
        {
            // The entry is rebuilt through the aggregate's builder. DataHora from the DTO is not
            // passed, so only name, observation, situation and DataHoraInicio come back from a
            // round trip.
            return Domain.Aggregates.IndustriasAgg.OrdensProducao.HistoricoIndustria.Criar().ComNomeUsuario(historicoIndustriaDto.NomeUsuario).ComObservacao(historicoIndustriaDto.Observacao).ComSituacao(MovimentacoesProjection.SituacaoMovimentacaoProjection.Morfar(historicoIndustriaDto.Situacao)).ComDataHoraInicio(historicoIndustriaDto.DataHoraInicio).Build();
        }
    }
}
