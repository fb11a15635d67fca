/*
 * Maps the production steps of a technical sheet between entity and DTO, recursing into each
 * step's raw materials and collaborators through their own projection extensions. Outbound, a
 * step's duration is carried as separate Hora, Minuto and Segundo fields; inbound, Morfar feeds
 * the same fields to the entity's fluent builder. The collection methods apply the single-item
 * conversions element by element.
 */
using MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.FichasTecnicas
{
    public static class EtapaProducaoProjection
    {
        public static EtapaProducaoDto ProjectedAsDto(this EtapaProducao etapaProducao)
        {
            // FaseProducaoReferencia uses ToStringEmptyWhenDefault rather than the null variant;
            // Colaboradores resolves to the collection projection imported from the OrdensProducao
            // namespace.
            return new EtapaProducaoDto
            {
                Descricao = etapaProducao.Descricao.ToStringEmptyWhenNull(),
                Hora = etapaProducao.Hora,
                Minuto = etapaProducao.Minuto,
                Segundo = etapaProducao.Segundo,
                FaseProducaoReferencia = etapaProducao.FaseProducaoReferencia.ToStringEmptyWhenDefault(),
                MateriasPrimas = etapaProducao.MateriasPrimas.ProjectedAsCollectionDto(),
                Colaboradores = etapaProducao.Colaboradores.ProjectedAsCollectionDto(),
            };
        }

        public static IEnumerable<EtapaProducaoDto> ProjectedAsCollectionDto(this IEnumerable<EtapaProducao> etapasProducao)
        {
            var _etapasProducao = etapasProducao.ToListEmptyWhenNull();

            if (!_etapasProducao.Any())
            {
                return Enumerable.Empty<EtapaProducaoDto>();
            }

            // This Select over the materialized list is deferred, so each enumeration of the
            // result maps the steps again.
            return _etapasProducao.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Nested collections are converted and then materialized with ToListEmptyWhenNull before
        /// they reach the builder, so ComMateriasPrimas and ComColaboradores receive lists rather
        /// than deferred queries.
        /// </summary>
        public static EtapaProducao Morfar(this EtapaProducaoDto etapaOrdemProducaoDto) => EtapaProducao
            .Criar()
            .ComDescricao(etapaOrdemProducaoDto.Descricao)
            .ComFaseProducaoReferencia(etapaOrdemProducaoDto.FaseProducaoReferencia)
            .ComHora(etapaOrdemProducaoDto.Hora)
            .ComMinuto(etapaOrdemProducaoDto.Minuto)
            .ComSegundo(etapaOrdemProducaoDto.Segundo)
            .ComMateriasPrimas(etapaOrdemProducaoDto.MateriasPrimas.MorfarCollection().ToListEmptyWhenNull())
            .ComColaboradores(etapaOrdemProducaoDto.Colaboradores.MorfarCollection().ToListEmptyWhenNull())
            .Build();

        public static IEnumerable<EtapaProducao> MorfarCollection(this IEnumerable<EtapaProducaoDto> etapasProducao)
        {
            var _etapasProducao = etapasProducao.ToListEmptyWhenNull();

            return _etapasProducao.Any() ? _etapasProducao.Select(x => x.Morfar()) : Enumerable.Empty<EtapaProducao>();
        }
    }
}
