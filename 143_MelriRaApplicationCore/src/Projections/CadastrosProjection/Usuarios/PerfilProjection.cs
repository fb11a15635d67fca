/*
 * Converts Perfil entities to PerfilDto objects and back. Projection takes the Sistema from the
 * caller rather than from the profile, and maps the profile's Cliente restrictions through their
 * own collection projection. Morfar rebuilds a Perfil through the PerfilFactory fluent builder.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios
{
    public static class PerfilProjection
    {
        public static PerfilDto ProjectedAsDto(this Perfil perfil, Sistema sistema)
        {
            if (perfil.IsNull())
            {
                // A missing profile becomes a PerfilDtoNull object rather than null, so callers
                // always receive a PerfilDto instance.
                return new PerfilDtoNull();
            }

            // The EntityProjection result is cast back to PerfilDto, so that call must return the
            // DTO it was given or a subtype of it.
            return (PerfilDto)EntityProjection.ProjectedAsDto(new PerfilDto
            {
                Descricao = perfil.Descricao,
                Restricoes = perfil.Cliente.ProjectedAsCollectionDto(),
                Sistema = sistema.ProjectedAsDto(),
                Editavel = perfil.Editavel
            }, perfil);
        }

        public static IEnumerable<PerfilDto> ProjectedAsCollectionDto(this IEnumerable<Perfil> perfis, Sistema sistema)
        {
            var l = perfis.ToListEmptyWhenNull();

            if (l.Any())
            {
                // Select is lazy, so each profile is projected only when the result is enumerated,
                // and every profile gets the same sistema.
                return l.Select(x => x.ProjectedAsDto(sistema));
            }

            // A null or empty input yields an empty sequence, never null.
            IEnumerable<PerfilDto> list = new List<PerfilDtoNull>();

            return list;
        }

        public static Perfil Morfar(this PerfilDto perfilDto)
        {
            if (perfilDto.IsNot<PerfilDtoNull>())
            {
                return
                    FluentFactory<PerfilFactory>.Init()
                        .SetarDescricao(perfilDto.Descricao)
                        .AdicionarRestricoes(perfilDto.Restricoes.MorfarCollection())
                        .SetarId(perfilDto.Id)
                        .SetarAtivo(perfilDto.Ativo)
                        .SetarVersao(perfilDto.Versao)
                        .Criar();
            }

            // A PerfilDtoNull maps back to null rather than to an entity.
            return null;
        }
    }
}
