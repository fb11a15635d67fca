/*
 * Projects any entity that carries a description into the shared EntityDescricaoDto, either singly
 * or as a sequence. Missing input is replaced by EntityDescricaoDtoNull or by an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class EntityDescricaoProjection
    {
        public static EntityDescricaoDto ProjectedAsEntityDescricaoDto<T>(this T entityDescricao) where T : Entity, IDescricao
        {
            // A non-null entity gets a new DTO whose Descricao is never null, because a null
            // description becomes an empty string. That DTO is passed together with the entity to
            // EntityProjection.ProjectedAsDto, and the result of that call is cast back to
            // EntityDescricaoDto.
            return !entityDescricao.IsNull()
                ? (EntityDescricaoDto)EntityProjection.ProjectedAsDto(new EntityDescricaoDto
                {
                    Descricao = HelperString.ToStringEmptyWhenNull(entityDescricao.To<IDescricao>().Descricao)
                }, entityDescricao)
                : new EntityDescricaoDtoNull();
        }

        public static IEnumerable<EntityDescricaoDto> ProjectedAsCollectionEntityDescricaoDto<T>(this IEnumerable<T> entitiesDescricao) where T : Entity, IDescricao
        {
            var entitiesDescricaoList = entitiesDescricao.ToListEmptyWhenNull();
            // Null or empty input yields an empty sequence. Otherwise the Select stays lazy over
            // the materialized list, so each entity is projected again every time the result is
            // enumerated.
            return entitiesDescricaoList.Any()
                ? entitiesDescricaoList.Select(ProjectedAsEntityDescricaoDto)
                : Enumerable.Empty<EntityDescricaoDtoNull>();
        }
    }
}
