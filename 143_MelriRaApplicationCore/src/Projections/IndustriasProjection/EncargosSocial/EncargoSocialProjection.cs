/*
 * Converts EncargoSocial aggregates and their incidence items between domain objects and DTOs, in
 * both directions. Outbound, ProjectedAsDto maps the aggregate and hands its Incidencias to
 * ProjectedAsCollectionDto, which maps each item. Inbound, Morfar rebuilds the aggregate through a
 * fluent factory, and MorfarCollection rebuilds each item through its own factory. A null
 * aggregate becomes an EncargoSocialDtoNull on the way out, and that DTO becomes null again on the
 * way back.
 */
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.EncargosSocial
{
    public static class EncargoSocialProjection
    {
        public static EncargoSocialDto ProjectedAsDto(this EncargoSocial encargoSocial)
        {
            // A null aggregate yields an EncargoSocialDtoNull instance instead of null, so callers
            // always get a DTO object they can test by type; Morfar below checks for that same
            // type.
            if (encargoSocial.IsNull())
                return new EncargoSocialDtoNull();

            var dto = new EncargoSocialDto()
            {
                Incidencias = encargoSocial.Incidencias.ProjectedAsCollectionDto()
            };

            // The item collection is set first. The shared EntityProjection then receives the dto
            // together with the entity, and its result is cast back, which throws
            // InvalidCastException unless it returns an EncargoSocialDto or a subtype.
            return (EncargoSocialDto)EntityProjection.ProjectedAsDto(dto, encargoSocial);
        }

        public static IEnumerable<ItemEncargoSocialDto> ProjectedAsCollectionDto(this IEnumerable<ItemEncargoSocial> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();
            // Select is deferred, so each item is projected only when the caller enumerates the
            // result, and again on every later enumeration.
            return itensList.Any()
                ? itensList.Select(ProjectedAsDto)
                : Enumerable.Empty<ItemEncargoSocialDto>();
        }

        public static ItemEncargoSocialDto ProjectedAsDto(this ItemEncargoSocial itemEncargoSocial)
        {
            return new ItemEncargoSocialDto()
            {
                IncidenciaEncargoSocialReferencia = itemEncargoSocial.IncidenciaEncargoSocialReferencia.ToStringEmptyWhenDefault(),
                Descricao = itemEncargoSocial.Descricao.ToStringEmptyWhenNull(),
                Percentual = itemEncargoSocial.Percentual,
                Producao = itemEncargoSocial is ItemEncargoSocialProducao ? true : false
            };
        }

        public static EncargoSocial Morfar(this EncargoSocialDto encargoSocialDto, string empresaReferencia)
        {
            // Only a real DTO is rebuilt; an EncargoSocialDtoNull, as produced by ProjectedAsDto
            // for a null aggregate, turns back into null. The company reference is not read from
            // the DTO but comes from the caller.
            if (!encargoSocialDto.Is<EncargoSocialDtoNull>())
                return FluentFactory<EncargoSocialFactory>.Init()
                    .SetarId(encargoSocialDto.Id)
                    .SetarIncidencias(encargoSocialDto.Incidencias.MorfarCollection())
                    .SetarEmpresaReferencia(empresaReferencia)
                    .Criar();

            return null;
        }

        public static IEnumerable<ItemEncargoSocial> MorfarCollection(this IEnumerable<ItemEncargoSocialDto> itensEncargoSocial)
        {
            var itensList = itensEncargoSocial.ToListEmptyWhenNull();
            return itensList.Any()
                ? itensList.Select(item => item.Morfar())
                : Enumerable.Empty<ItemEncargoSocial>();
        }

        /// <summary>
        /// Each item is built from its four DTO fields; the Producao flag goes to the factory,
        /// mirroring the type test used when projecting outward.
        /// </summary>
        public static ItemEncargoSocial Morfar(this ItemEncargoSocialDto itemEncargoSocialDto)
        {
            return FluentFactory<ItemEncargoSocialFactory>.Init()
                .SetarDescricao(itemEncargoSocialDto.Descricao)
                .SetarIncidenciaSocialReferencia(itemEncargoSocialDto.IncidenciaEncargoSocialReferencia)
                .SetarPercentual(itemEncargoSocialDto.Percentual)
                .SetarProducao(itemEncargoSocialDto.Producao)
                .Criar();
        }
    }
}
