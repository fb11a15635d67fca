/*
 * Converts unloading entries between domain Descarregamento objects and DescarregamentoDto in both
 * directions. The nested municipality and fiscal-document parts are handed to their own
 * ProjectedAsDto and Morfar extensions. The two directions treat a missing object differently:
 * toward the DTO a null source yields an empty DescarregamentoDto, while toward the domain a null
 * DTO yields null. The collection methods return an empty sequence when there are no items;
 * otherwise they return a lazy Select, so each enumeration runs the projection again.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class MunicipioDescarregamentoProjection
    {
        /// <summary>
        /// Municipio and the document list go through their own projections, so how their nulls
        /// come out is decided there, not here.
        /// </summary>
        public static DescarregamentoDto ProjectedAsDto(this Descarregamento descarregamento)
        {
            if (!descarregamento.IsNull())
            {
                return new DescarregamentoDto
                {
                    Municipio = descarregamento.Municipio.ProjectedAsDto(),
                    DocumentosFiscais = descarregamento.DocumentosFiscaisDescarregamento.ProjectedAsCollectionDto()
                };
            }
            return new DescarregamentoDto();
        }

        public static IEnumerable<DescarregamentoDto> ProjectedAsCollectionDto(this IEnumerable<Descarregamento> descarregamentos)
        {
            var enumerable = descarregamentos.ToListEmptyWhenNull();
            if (!enumerable.Any())
            {
                return Enumerable.Empty<DescarregamentoDto>();
            }

            return enumerable.Select(ProjectedAsDto);
        }

        public static Descarregamento Morfar(this DescarregamentoDto dto)
        {
            if (!dto.IsNull())
                return Descarregamento.Criar()
                    .ComMunicipio(dto.Municipio.Morfar())
                    .ComDocumentosFiscaisDescarregamento(dto.DocumentosFiscais.MorfarCollection());
            return null;
        }

        public static IEnumerable<Descarregamento> MorfarCollection(this IEnumerable<DescarregamentoDto> dtos)
        {
            var enumerable = dtos.ToListEmptyWhenNull();
            if (!enumerable.Any())
            {
                return Enumerable.Empty<Descarregamento>();
            }

            return enumerable.Select(Morfar);
        }
    }
}
