/*
 * Converts cargo units in both directions between the domain UnidadeCarga and UnidadeCargaDto,
 * singly or as sequences. UnidadeTransporteProjection calls these collection methods for the cargo
 * units nested inside each transport unit. Projecting to a DTO turns an absent unit into an empty
 * DTO, while morphing back returns null for an absent DTO. The collection results are deferred
 * Selects over the single-item methods.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class UnidadeCargaProjection
    {
        /// <summary>
        /// Projeta o objeto como Dto.
        /// </summary>
        /// <param name="unidadeCarga"></param>
        /// <returns></returns>
        public static UnidadeCargaDto ProjectedAsDto(this UnidadeCarga unidadeCarga)
        {
            if (!unidadeCarga.IsNull())
            {
                // Only the identification and the seal list go through the null-tolerant helpers;
                // the apportioned quantity and the type are copied directly.
                return new UnidadeCargaDto
                {
                    IdentificacaoUnidadeCarga = unidadeCarga.IdentificacaoUnidadeCarga.ToStringEmptyWhenNull(),
                    LacresUnidadeCarga = unidadeCarga.LacresUnidadeCarga.ToListEmptyWhenNull(),
                    QuantidadeRateadaUnidadeCarga = unidadeCarga.QuantidadeRateadaUnidadeCarga,
                    TipoUnidadeCarga = unidadeCarga.TipoUnidadeCarga
                };
            }

            // An empty DTO stands in for an absent unit, so a sequence containing null items still
            // projects to DTOs only.
            return new UnidadeCargaDto();
        }
        /// <summary>
        /// Projeta a coleção como coleção de Dto
        /// </summary>
        /// <param name="unidadesCarga"></param>
        /// <returns></returns>
        public static IEnumerable<UnidadeCargaDto> ProjectedAsCollectionDto(this IEnumerable<UnidadeCarga> unidadesCarga)
        {
            var unidadesCargaCollection = unidadesCarga.ToListEmptyWhenNull();
            if (!unidadesCargaCollection.Any())
            {
                // An empty or absent input ends here with Enumerable.Empty, never null.
                return Enumerable.Empty<UnidadeCargaDto>();
            }

            return unidadesCargaCollection.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Morfa o Dto em objeto de domínio.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public static UnidadeCarga Morfar(this UnidadeCargaDto dto)
        {
            if (!dto.IsNull())
            {
                // The DTO's seal list is handed to the builder without the ToListEmptyWhenNull
                // step that the projection to DTO applies.
                return UnidadeCarga.Criar()
                    .ComTipoUnidadeCarga(dto.TipoUnidadeCarga)
                    .ComIdentificacaoUnidadeCarga(dto.IdentificacaoUnidadeCarga)
                    .ComLacresUnidadeCarga(dto.LacresUnidadeCarga)
                    .ComQuantidadeRateadaUnidadeCarga(dto.QuantidadeRateadaUnidadeCarga);
            }

            // An absent DTO yields null, so MorfarCollection over a list with null DTOs keeps
            // those positions as null elements.
            return null;
        }

        /// <summary>
        /// Morfa a coleção de Dto em uma coleção de objeto de domínio.
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        public static IEnumerable<UnidadeCarga> MorfarCollection(this IEnumerable<UnidadeCargaDto> dtos)
        {
            var dtosCollection = dtos.ToListEmptyWhenNull();

            if (!dtosCollection.Any())
            {
                return Enumerable.Empty<UnidadeCarga>();
            }

            // The Select is deferred, so each enumeration of the result builds fresh UnidadeCarga
            // instances.
            return dtosCollection.Select(Morfar);
        }
    }
}
