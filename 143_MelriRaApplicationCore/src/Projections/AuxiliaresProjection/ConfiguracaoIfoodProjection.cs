/*
 * Maps the Ifood settings group to IfoodDto and back. Each of its nine settings, such as
 * MerchantId, AccessToken, RefreshToken and the three flags, is converted by its own
 * ProjectedAsDto or Morfar. The group is rebuilt through GrupoConfiguracaoIfoodFactory.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ConfiguracaoIfoodProjection
    {
        public static IfoodDto ProjectedAsDto(this Ifood ifood)
        {
            // A null group returns an IfoodDto with none of its settings assigned here.
            if (ifood.IsNull())
            {
                return new IfoodDto();
            }

            return new IfoodDto
            {
                MerchantId = ifood.MerchantId.ProjectedAsDto(),
                AccessToken = ifood.AccessToken.ProjectedAsDto(),
                AccessTokenExpirationTime = ifood.AccessTokenExpirationTime.ProjectedAsDto(),
                AuthorizationCodeVerifier = ifood.AuthorizationCodeVerifier.ProjectedAsDto(),
                RefreshToken = ifood.RefreshToken.ProjectedAsDto(),
                UserCode = ifood.UserCode.ProjectedAsDto(),
                ConfirmarAutomaticamente = ifood.ConfirmarAutomaticamente.ProjectedAsDto(),
                ImprimirAoConfirmar = ifood.ImprimirAoConfirmar.ProjectedAsDto(),
                IsRestaurante = ifood.IsRestaurante.ProjectedAsDto()
            };
        }

        public static Ifood Morfar(this IfoodDto dto)
        {
            // The setters run in a different order from the projection above, but both lists must
            // cover the same nine settings. A setting missing from either side is lost on a round
            // trip.
            return FluentFactory<GrupoConfiguracaoIfoodFactory>.Init()
                .SetarMerchantId(dto.MerchantId.Morfar())
                .SetarUserCode(dto.UserCode.Morfar())
                .SetarAccessToken(dto.AccessToken.Morfar())
                .SetarAccessTokenExpirationTime(dto.AccessTokenExpirationTime.Morfar())
                .SetarAuthorizationCodeVerifier(dto.AuthorizationCodeVerifier.Morfar())
                .SetarRefreshToken(dto.RefreshToken.Morfar())
                .SetarConfirmarAutomaticamente(dto.ConfirmarAutomaticamente.Morfar())
                .SetarImprimirAoConfirmar(dto.ImprimirAoConfirmar.Morfar())
                .SetarIsRestaurante(dto.IsRestaurante.Morfar())
                .Criar();
        }
    }
}
