/*
 * Converts transport units between UnidadeTransporte and UnidadeTransporteDto, together with the
 * cargo units each one carries. Both directions recurse one level. ProjectedAsDto calls
 * UnidadeCargaProjection's ProjectedAsCollectionDto on UnidadesCarga, and Morfar calls its
 * MorfarCollection on the DTO's UnidadesCarga; the overload is picked by the element type of the
 * sequence. As with the other projections, an absent unit projects to an empty DTO but morphs back
 * to null. The collection methods return deferred Selects.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class UnidadeTransporteProjection
    {
        /// <summary>
        /// Projeta o objeto como Dto.
        /// </summary>
        /// <param name="unidadeTransporte"></param>
        /// <returns></returns>
        public static UnidadeTransporteDto ProjectedAsDto(this UnidadeTransporte unidadeTransporte)
        {
            if (!unidadeTransporte.IsNull())
            {
                // UnidadesCarga receives the deferred sequence from UnidadeCargaProjection, so the
                // nested cargo DTOs are created when that property is enumerated, not when this
                // DTO is built.
                return new UnidadeTransporteDto
                {
                    IdentificacaoUnidadeTransporte = unidadeTransporte.IdentificacaoUnidadeTransporte.ToStringEmptyWhenNull(),
                    LacresUnidadeTransporte = unidadeTransporte.LacresUnidadeTransporte.ToListEmptyWhenNull(),
                    QuantidadeRateadaUnidadeTransporte = unidadeTransporte.QuantidadeRateadaUnidadeTransporte,
                    TipoUnidadeTransporte = unidadeTransporte.TipoUnidadeTransporte,
                    UnidadesCarga = unidadeTransporte.UnidadesCarga.ProjectedAsCollectionDto()
                };
            }

            // The empty DTO returned for an absent unit has none of its properties set by this
            // code, including UnidadesCarga.
            return new UnidadeTransporteDto();
        }
        /// <summary>
        /// Projeta a coleção como coleção de Dto
        /// </summary>
        /// <param name="unidadesTransporte"></param>
        /// <returns></returns>
        public static IEnumerable<UnidadeTransporteDto> ProjectedAsCollectionDto(this IEnumerable<UnidadeTransporte> unidadesTransporte)
        {
            var unidadesTransporteCollection = unidadesTransporte.ToListEmptyWhenNull();
            if (!unidadesTransporteCollection.Any())
            {
                return Enumerable.Empty<UnidadeTransporteDto>();
            }

            // Each element goes through ProjectedAsDto above, which in turn projects that unit's
            // cargo units.
            return unidadesTransporteCollection.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Morfa o Dto em objeto de domínio.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public static UnidadeTransporte Morfar(this UnidadeTransporteDto dto)
        {
            if (!dto.IsNull())
            {
                // The cargo units are morphed before they reach the builder; any null cargo DTO
                // among them becomes a null UnidadeCarga element, through
                // UnidadeCargaProjection.Morfar.
                return UnidadeTransporte.Criar()
                    .ComTipoUnidadeTransporte(dto.TipoUnidadeTransporte)
                    .ComIdentificacaoUnidadeTransporte(dto.IdentificacaoUnidadeTransporte)
                    .ComLacresUnidadeTransporte(dto.LacresUnidadeTransporte)
                    .ComUnidadesCarga(dto.UnidadesCarga.MorfarCollection())
                    .ComQuantidadeRateadaUnidadeTransporte(dto.QuantidadeRateadaUnidadeTransporte);
            }

            // An absent DTO yields null rather than an empty domain object, which is the opposite
            // of ProjectedAsDto.
            return null;
        }

        /// <summary>
        /// Morfa a coleção de Dto em uma coleção de objeto de domínio.
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        public static IEnumerable<UnidadeTransporte> MorfarCollection(this IEnumerable<UnidadeTransporteDto> dtos)
        {
            var dtosCollection = dtos.ToListEmptyWhenNull();

            if (!dtosCollection.Any())
            {
                return Enumerable.Empty<UnidadeTransporte>();
            }

            // This is deferred as well, so enumerating the result twice morphs every unit and its
            // cargo units twice.
            return dtosCollection.Select(Morfar);
        }
    }
}
