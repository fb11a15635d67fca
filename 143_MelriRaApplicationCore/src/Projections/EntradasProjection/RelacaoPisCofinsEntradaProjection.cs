/*
 * Maps PIS/COFINS entry relations between domain entities and DTOs in both directions. The outer
 * RelacaoPisCofinsEntrada wraps a collection of RelacaoPisCofins, and each direction hands the
 * items to the collection helpers below, which use the single-item ProjectedAsDto and Morfar
 * overloads.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.EntradasProjection
{
    public static class RelacaoPisCofinsEntradaProjection
    {
        /// <summary>
        /// A null entity yields a plain RelacaoPisCofinsEntradaDto with no relations, not the
        /// RelacaoPisCofinsEntradaDtoNull subtype, so passing it back to Morfar builds an entity
        /// rather than returning null.
        /// </summary>
        public static RelacaoPisCofinsEntradaDto ProjectedAsDto(this RelacaoPisCofinsEntrada relacaoPisCofinsEntrada)
        {
            if (!relacaoPisCofinsEntrada.IsNull())
            {
                return new RelacaoPisCofinsEntradaDto
                {
                    RelacoesPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.ProjectedAsCollection()
                };
            }

            return new RelacaoPisCofinsEntradaDto();
        }

        /// <summary>
        /// Only the RelacaoPisCofinsEntradaDtoNull subtype maps to null; any other DTO, including
        /// an empty one, goes through the factory.
        /// </summary>
        public static RelacaoPisCofinsEntrada Morfar(this RelacaoPisCofinsEntradaDto relacaoPisCofinsEntradaDto)
        {
            if (!(relacaoPisCofinsEntradaDto is RelacaoPisCofinsEntradaDtoNull))
            {
                return FluentFactory<RelacaoPisCofinsEntradaFactory>.Init()
                    .SetarRelacoesPisCofins(relacaoPisCofinsEntradaDto.RelacoesPisCofins.MorfarCollection())
                    .Criar();
            }
            return null;
        }

        public static RelacaoPisCofinsDto ProjectedAsDto(this RelacaoPisCofins relacaoPisCofins)
        {
            return new RelacaoPisCofinsDto
            {
                CodigoEntrada = relacaoPisCofins.CodigoEntrada,
                CodigoNotaFiscal = relacaoPisCofins.CodigoNotaFiscal,
                PercentualPis = relacaoPisCofins.PercentualPis,
                PercentualCofins = relacaoPisCofins.PercentualCofins
            };
        }

        /// <summary>
        /// Null input becomes an empty sequence; the Select is not materialized, so items are
        /// projected whenever the DTO collection is enumerated.
        /// </summary>
        public static IEnumerable<RelacaoPisCofinsDto> ProjectedAsCollection(this IEnumerable<RelacaoPisCofins> relacoesPisCofins)
        {
            return relacoesPisCofins
                .ToListEmptyWhenNull()
                .Select(ProjectedAsDto);
        }

        public static RelacaoPisCofins Morfar(this RelacaoPisCofinsDto relacaoPisCofinsDto)
        {
            return RelacaoPisCofins.Criar()
                .ComCodigoEntrada(relacaoPisCofinsDto.CodigoEntrada)
                .ComCodigoNotaFiscal(relacaoPisCofinsDto.CodigoNotaFiscal)
                .ComPercentualPis(relacaoPisCofinsDto.PercentualPis)
                .ComPercentualCofins(relacaoPisCofinsDto.PercentualCofins)
                .Build();
        }

        public static List<RelacaoPisCofins> MorfarCollection(this IEnumerable<RelacaoPisCofinsDto> relacoesPisCofins)
        {
            var relacoesPisCofinsEntradaDto = relacoesPisCofins.ToListEmptyWhenNull();
            // Empty or null input gives null, not an empty list, so an entity with no relations
            // becomes a DTO with an empty collection and then an entity whose relations are null.
            return !relacoesPisCofinsEntradaDto.Any() ? null : relacoesPisCofinsEntradaDto.Select(Morfar).ToList();
        }
    }
}
