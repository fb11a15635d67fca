/*
 * Maps Shopee tokens between the application's TokenDto and the API Token class, one extension
 * method per direction.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Tokens;

namespace Otus.Infraestrutura.Services
{
    public static class TokenShopeeService
    {
        /// <summary>
        /// Passes DTO values straight into the builder; unlike the reverse mapping, nulls are not
        /// replaced here.
        /// </summary>
        public static Token CriarToken(this TokenDto dto)
        {
            return Token.Criar()
                .ComShopId(dto.ShopId)
                .ComAccessToken(dto.TokenAcesso)
                .ComRefreshRoken(dto.TokenAtualizacao)
                .ComUpdatedAt(dto.DataAtualizacao)
                .ComExpireIn(dto.ExpiraEm);
        }

        /// <summary>
        /// Replaces null shop id, access token and refresh token with empty strings; the update
        /// date and expiry are copied as they are.
        /// </summary>
        public static TokenDto CriarTokenDto(this Token token)
        {
            return new TokenDto()
            {
                ShopId = HelperString.ToStringEmptyWhenNull(token.shop_Id),
                TokenAcesso = HelperString.ToStringEmptyWhenNull(token.access_token),
                TokenAtualizacao = HelperString.ToStringEmptyWhenNull(token.refresh_token),
                DataAtualizacao = token.updated_at,
                ExpiraEm = token.expire_in,
            };
        }
    }
}
