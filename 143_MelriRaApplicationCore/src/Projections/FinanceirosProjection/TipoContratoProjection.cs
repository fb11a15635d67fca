/*
 * Maps TipoContrato entities, which carry only an id and a description of their own, to
 * TipoContratoDto and back. A null entity projects to TipoContratoDtoNull. Morfar turns that type
 * back into null; otherwise it rebuilds the entity through the TipoContrato builder with id,
 * version, active flag and description.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.TiposContrato;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class TipoContratoProjection
    {
        public static TipoContratoDto ProjectedAsDto(this TipoContrato tipoContrato)
        {
            if (HelperObject.IsNull(tipoContrato))
            {
                return new TipoContratoDtoNull();
            }
            // Id and Descricao go through the helpers so the DTO gets strings, with Descricao
            // empty instead of null. EntityProjection then adds the shared entity fields.
            var result = new TipoContratoDto
            {
                Id = HelperObject.ToStringOrEmpty(tipoContrato.Id),
                Descricao = HelperString.ToStringEmptyWhenNull(tipoContrato.Descricao)
            };
            return EntityProjection.ProjectedAsDto(result, tipoContrato) as TipoContratoDto;
        }

        public static IEnumerable<TipoContratoDto> ProjectedAsCollectionDto(this IEnumerable<TipoContrato> tiposContrato)
        {
            var list = HelperIEnumerable.ToListEmptyWhenNull(tiposContrato);
            if (list.Any())
            {
                return list.Select(ProjectedAsDto);
            }
            // An empty null-object sequence is returned as the base DTO type through IEnumerable
            // covariance.
            IEnumerable<TipoContratoDto> result = Enumerable.Empty<TipoContratoDtoNull>();
            return result;
        }

        public static TipoContrato Morfar(this TipoContratoDto dto)
        {
            if (!HelperObject.Is<TipoContratoDtoNull>(dto))
            {
                return TipoContrato.Criar()
                    .ComId(dto.Id)
                    .ComVersao(dto.Versao)
                    .ComAtivo(dto.Ativo)
                    .ComDescricao(dto.Descricao)
                    .Build();
            }
            return null;
        }
    }
}
