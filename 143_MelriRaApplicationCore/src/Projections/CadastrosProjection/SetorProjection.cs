/*
 * Converts Setor entities to SetorDto and back. ProjectedAsDto fills Descricao, passes the DTO and
 * the entity to EntityProjection.ProjectedAsDto and casts the result, while Morfar rebuilds a
 * Setor through the fluent SetorFactory. A null entity becomes a SetorDtoNull, and that
 * null-object DTO maps back to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class SetorProjection
    {
        public static SetorDto ProjectedAsDto(this Setor setor)
        {
            return setor.IsNull()
                ? new SetorDtoNull()
                : (SetorDto)EntityProjection.ProjectedAsDto(new SetorDto()
                {
                    Descricao = setor.Descricao.ToStringEmptyWhenNull()
                }, setor);
        }

        public static IEnumerable<SetorDto> ProjectedAsCollectionDto(this IEnumerable<Setor> setores)
        {
            // The input is turned into a list once, so Any and Select share it. Select stays lazy,
            // so every pass over the result projects again. An empty input returns an empty
            // List<SetorDtoNull>, which IEnumerable covariance allows.
            var enu = setores.ToListEmptyWhenNull();
            return enu.Any()
                ? enu.Select(ProjectedAsDto)
                : new List<SetorDtoNull>();
        }

        public static Setor Morfar(this SetorDto setorDto)
        {
            return !setorDto.Is<SetorDtoNull>()
                ? FluentFactory<SetorFactory>
                    .Init()
                    .SetarDescricao(setorDto.Descricao)
                    .SetarAtivo(setorDto.Ativo)
                    .SetarId(setorDto.Id)
                    .SetarVersao(setorDto.Versao)
                    .Criar()
                : null;
        }
    }
}
