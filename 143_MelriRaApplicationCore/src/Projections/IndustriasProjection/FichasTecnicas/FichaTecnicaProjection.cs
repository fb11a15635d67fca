/*
 * Converts a technical sheet between entity and DTO. A null entity pairs with FichaTecnicaDtoNull,
 * and that DTO maps back to null. The production steps are handed to EtapaProducaoProjection.
 */
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.FichasTecnicas
{
    public static class FichaTecnicaProjection
    {
        public static FichaTecnicaDto ProjectedAsDto(this FichaTecnica fichaTecnica)
        {
            // Returning the null-object DTO gives callers a non-null FichaTecnicaDto to work with.
            if (fichaTecnica.IsNull()) return new FichaTecnicaDtoNull();

            // TempoProducao and Tempo are projected outward only; Morfar does not pass them to the
            // builder.
            return new FichaTecnicaDto
            {
                CustoReferencia = fichaTecnica.CustoReferencia.ToStringEmptyWhenDefault(),
                Observacao = fichaTecnica.Observacao.ToStringEmptyWhenNull(),
                OutrosCustos = fichaTecnica.OutrosCustos,
                PrevisaoProducao = fichaTecnica.PrevisaoProducao,
                EtapasProducao = fichaTecnica.EtapasProducao.ProjectedAsCollectionDto(),
                TempoProducao = fichaTecnica.TempoProducao,
                Tempo = fichaTecnica.Tempo,
            };

        }

        public static FichaTecnica Morfar(this FichaTecnicaDto fichaTecnicaDto)
        {
            if (fichaTecnicaDto.Is<FichaTecnicaDtoNull>()) return null;

            // Builds the entity through its fluent builder; the steps are converted with
            // MorfarCollection and materialized into a list before ComEtapasProducao receives
            // them.
            return
                FichaTecnica
                .Criar()
                .ComCustoReferencia(fichaTecnicaDto.CustoReferencia)
                .ComObservacao(fichaTecnicaDto.Observacao)
                .ComPrevisaoProducao(fichaTecnicaDto.PrevisaoProducao)
                .ComOutrosCustos(fichaTecnicaDto.OutrosCustos)
                .ComEtapasProducao(fichaTecnicaDto.EtapasProducao.MorfarCollection().ToListEmptyWhenNull())
                .Build();
        }
    }
}
