/*
 * Converts a Shopee access token between the Token entity and TokenDto. A null token maps to the
 * TokenDtoNull null object and back to null. The empresaReferencia value is not part of the DTO,
 * so the caller must supply it when building the entity.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class TokenProjection
    {
        public static TokenDto ProjectedAsDto(this Token token)
        {
            if (token.IsNull())
                return new TokenDtoNull();

            var tokenDto = new TokenDto
            {
                ShopId = token.ShopId.ToStringEmptyWhenNull(),
                TokenAcesso = token.TokenAcesso.ToStringEmptyWhenNull(),
                TokenAtualizacao = token.TokenAtualizacao.ToStringEmptyWhenNull(),
                DataAtualizacao = token.DataAtualizacao,
                ExpiraEm = token.Expire_in
            };

            // EntityProjection.ProjectedAsDto receives both the DTO and the entity and its result
            // is cast back to TokenDto; if it returned any other type, the cast would throw
            // InvalidCastException.
            return (TokenDto)EntityProjection.ProjectedAsDto(tokenDto, token);
        }

        public static Token Morfar(this TokenDto dto, string empresaReferencia)
        {
            if(dto.Is<TokenDtoNull>())
                return null;

            // The factory gets the caller's empresaReferencia plus every DTO field, including Id,
            // before Criar builds the entity.
            return FluentFactory<TokenFactory>.Init()
                                              .SetarEmpresaReferencia(empresaReferencia)
                                              .SetarId(dto.Id)
                                              .SetarShopId(dto.ShopId)
                                              .SetarTokenAcesso(dto.TokenAcesso)
                                              .SetarTokenAtualizacao(dto.TokenAtualizacao)
                                              .SetarDataAtualizacao(dto.DataAtualizacao)
                                              .SetarExpiraEm(dto.ExpiraEm)
                                              .Criar();
        }
    }
}
