/*
 * Maps fiscal document model entities to DTOs and back. ProjectedAsDto builds one DTO, or a
 * ModeloDocumentoFiscalDtoNull when HelperObject.IsNull flags the entity. ProjectedAsCollectionDto
 * applies it to each item of a sequence, and Morfar rebuilds an entity through
 * ModeloDocumentoFiscalFactory.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class ModeloDocumentoFiscalProjection
    {
        public static ModeloDocumentoFiscalDto ProjectedAsDto(this ModeloDocumentoFiscal modeloDocumentoFiscal)
        {
            return HelperObject.IsNull(modeloDocumentoFiscal) ? (ModeloDocumentoFiscalDto)new ModeloDocumentoFiscalDtoNull() : new ModeloDocumentoFiscalDto
            {
                Descricao = HelperString.ToStringEmptyWhenNull(modeloDocumentoFiscal.Descricao),
                Codigo = modeloDocumentoFiscal.Codigo,
                Modelo = HelperString.ToStringEmptyWhenNull(modeloDocumentoFiscal.Modelo)
            };
        }

        public static IEnumerable<ModeloDocumentoFiscalDto>
            ProjectedAsCollectionDto(this IEnumerable<ModeloDocumentoFiscal> modelosDocumentoFiscal)
        {
            var modelosDocumentoFiscais = HelperIEnumerable.ToListEmptyWhenNull(modelosDocumentoFiscal);
            // A null or empty input yields a new empty list rather than a projection.
            if (!modelosDocumentoFiscais.Any())
            {
                IEnumerable<ModeloDocumentoFiscalDto> projectedAsCollectionDto = new List<ModeloDocumentoFiscalDtoNull>();
                return projectedAsCollectionDto;
            }
            // Select is deferred, so each entity is projected only when the result is enumerated.
            return modelosDocumentoFiscais.Select(ProjectedAsDto);
        }

        public static ModeloDocumentoFiscal Morfar(this ModeloDocumentoFiscalDto modeloDocumentoFiscalDto)
        {
            // The null-object DTO maps back to null. Otherwise only Codigo reaches the factory, so
            // the DTO's Descricao and Modelo are not carried into the entity.
            return HelperObject.Is<ModeloDocumentoFiscalDtoNull>(modeloDocumentoFiscalDto)
                ? null
                : FluentFactory<ModeloDocumentoFiscalFactory>.Init().Criar(modeloDocumentoFiscalDto.Codigo);
        }
    }
}
