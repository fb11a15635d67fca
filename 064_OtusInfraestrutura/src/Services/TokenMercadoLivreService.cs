/*
 * Maps Mercado Livre tokens between the application's TokenDto and the API Token class, one
 * extension method per direction.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Tokens;

namespace Otus.Infraestrutura.Services
{
    public static class TokenMercadoLivreService
    {
        /// <summary>
        /// Builds the API Token from the DTO through the builder chain, passing every value
        /// unchanged, including nulls.
        /// </summary>
        public static Token CriarToken(this TokenDto dto)
        {
            return Token.Criar()
                .ComAccessToken(dto.TokenAcesso)
                .ComTokenType(dto.Tipo)
                .ComExpiresIn(dto.Validade)
                .ComScope(dto.Escopo)
                .ComRefreshRoken(dto.TokenAtualizacao)
                .ComUserId(dto.IdUsuario)
                .ComCreatedAt(dto.DataCriacao);
        }

        /// <summary>
        /// Copies each API token field into the matching Portuguese-named DTO property without any
        /// null normalization.
        /// </summary>
        public static TokenDto CriarTokenDto(this Token token)
        {
            return new TokenDto()
            {
                Tipo = token.token_type,
                DataCriacao = token.created_at,
                Escopo = token.scope,
                TokenAcesso = token.access_token,
                TokenAtualizacao = token.refresh_token,
                Validade = token.expires_in,
                IdUsuario = token.user_id,
            };
        }
    }
}
