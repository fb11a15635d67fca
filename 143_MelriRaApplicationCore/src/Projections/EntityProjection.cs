/*
 * Extension methods copy fields from domain entities onto DTOs through a chain of overloads. The
 * Entity overload passes the DTO, via To<>, to the EntityVersao overload, which passes it on to
 * the EntityBase overload; that one fills Id and DataInclusao, and each level then adds its own
 * field on the way back. The mobile overload fills only its own two fields.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Projections
{
    public static class EntityProjection
    {
        public static EntityDto ProjectedAsDto(this EntityDto entityDto, Entity entity)
        {
            var dto = entityDto.To<EntityVersaoDto>().ProjectedAsDto(entity) as EntityDto;
            dto.Ativo = entity.Ativo;
            return dto;
        }

        public static EntityVersaoDto ProjectedAsDto(this EntityVersaoDto entityVersaoDto, EntityVersao entity)
        {
            var dto = entityVersaoDto.To<EntityBaseDto>().ProjectedAsDto(entity) as EntityVersaoDto;
            dto.Versao = entity.Versao;
            return dto;
        }


        public static EntityBaseDto ProjectedAsDto(this EntityBaseDto entityBaseDto, EntityBase entity)
        {
            // The Id is turned into a string by ToStringEmptyWhenDefault rather than by a plain
            // ToString.
            entityBaseDto.Id = entity.Id.ToStringEmptyWhenDefault();
            entityBaseDto.DataInclusao = entity.DataInclusao;

            return entityBaseDto;
        }

        /// <summary>
        /// This overload fills only Ativo and Id, so a mobile DTO never gets DataInclusao or
        /// Versao.
        /// </summary>
        public static EntityMobileDto ProjectedAsDto(this EntityMobileDto dto, Entity entity)
        {
            dto.Ativo = entity.Ativo;
            dto.Id = entity.Id.ToStringEmptyWhenDefault();
            return dto;
        }
    }
}
