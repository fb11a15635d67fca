/*
 * Converts UnidadeMedida entities to UnidadeMedidaDto and back. ProjectedAsDto copies Descricao
 * and Sigla as empty-when-null strings plus the IsHora and IsUnidade flags, then passes the DTO
 * and the entity to EntityProjection.ProjectedAsDto. Morfar goes the other way through the fluent
 * UnidadeMedidaFactory. A null entity maps to UnidadeMedidaDtoNull, which maps back to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaDto ProjectedAsDto(this UnidadeMedida unidadeMedida)
        {
            return unidadeMedida.IsNull()
                ? new UnidadeMedidaDtoNull()
                : (UnidadeMedidaDto)EntityProjection.ProjectedAsDto(new UnidadeMedidaDto()
                {
                    Descricao = unidadeMedida.Descricao.ToStringEmptyWhenNull(),
                    Sigla = unidadeMedida.Sigla.ToStringEmptyWhenNull(),
                    IsHora = unidadeMedida.IsHora,
                    IsUnidade = unidadeMedida.IsUnidade
                }, unidadeMedida);
        }

        public static IEnumerable<UnidadeMedidaDto> ProjectedAsCollectionDto(this IEnumerable<UnidadeMedida> unidadesMedida)
        {
            var enu = unidadesMedida.ToListEmptyWhenNull();
            // Non-empty input is projected lazily, item by item, from the list built above. An
            // empty input returns Enumerable.Empty<UnidadeMedidaDtoNull>() rather than a new list.
            return enu.Any()
                ? enu.Select(ProjectedAsDto)
                : Enumerable.Empty<UnidadeMedidaDtoNull>();
        }

        public static UnidadeMedida Morfar(this UnidadeMedidaDto unidadeMedidaDto)
        {
            // The factory receives Id, Descricao and Sigla, then Criar builds the entity. A
            // UnidadeMedidaDtoNull produces null instead.
            return !unidadeMedidaDto.Is<UnidadeMedidaDtoNull>()
                ? FluentFactory<UnidadeMedidaFactory>
                    .Init()
                    .SetarId(unidadeMedidaDto.Id)
                    .SetarDescricao(unidadeMedidaDto.Descricao)
                    .SetarSigla(unidadeMedidaDto.Sigla)
                    .Criar()
                : null;
        }
    }
}
