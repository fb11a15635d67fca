/*
 * Projects user profiles to PerfilMobileDto for the mobile client, carrying the profile's
 * description and the restrictions projected from its Cliente member.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class PerfilMobileProjection
    {
        public static PerfilMobileDto ProjectedAsMobileDto(this Perfil perfil)
        {
            // A null profile yields a new blank PerfilMobileDto rather than a null-object subtype.
            return HelperObject.IsNull(perfil) ? new PerfilMobileDto() :
                (PerfilMobileDto)EntityProjection.ProjectedAsDto(new PerfilMobileDto
                {
                    Descricao = perfil.Descricao,
                    Restricoes = perfil.Cliente.ProjectedAsCollectionMobileDtoDto(),
                }, perfil);
        }
        public static IEnumerable<PerfilMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<Perfil> perfis, Sistema sistema)
        {
            var listPerfil = perfis.ToListEmptyWhenNull();

            // Null or empty input gives an empty list; otherwise each profile is projected lazily
            // on enumeration.
            return listPerfil.Any() ? listPerfil.Select(ProjectedAsMobileDto) : new List<PerfilMobileDto>();
        }
    }
}
