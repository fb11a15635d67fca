/*
 * Maps the Token aggregate to TokenDto and back, and represents a missing token with a
 * TokenDtoNull instance instead of null. The forward direction fills a TokenDto and lets
 * EntityProjection.ProjectedAsDto complete it from the token. The reverse direction feeds the DTO
 * fields into a TokenFactory obtained from FluentFactory, adding company and user references that
 * the caller supplies. A null token therefore becomes TokenDtoNull and comes back from Morfar as
 * null.
 */
using MelriRa.Application.Core;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MercadosLivresProjection
{
    public static class TokenProjection
    {
        public static Application.Main.Dto.MercadosLivres.TokenDto ProjectedAsDto(this Domain.Main.Aggregates.MercadosLivresAgg.Token token)
        {
            if (!HelperObject.IsNull(token))
            {
                // The filled DTO and the source token both go to EntityProjection.ProjectedAsDto,
                // and its result is cast back to TokenDto. DataCriacao, Validade, IsValido and
                // IdUsuario are copied without the string helper.
                return (Application.Main.Dto.MercadosLivres.TokenDto)EntityProjection.ProjectedAsDto(new Application.Main.Dto.MercadosLivres.TokenDto
                {
                    Tipo = HelperString.ToStringEmptyWhenNull(token.Tipo),
                    DataCriacao = token.DataCriacao,
                    Escopo = HelperString.ToStringEmptyWhenNull(token.Escopo),
                    TokenAcesso = HelperString.ToStringEmptyWhenNull(token.TokenAcesso),
                    TokenAtualizacao = HelperString.ToStringEmptyWhenNull(token.TokenAtualizacao),
                    Validade = token.Validade,
                    IsValido = token.IsValido,
                    IdUsuario =token.IdUsuario
                }, token);
            }

            return new Application.Main.Dto.MercadosLivres.TokenDtoNull();
        }

        public static Domain.Main.Aggregates.MercadosLivresAgg.Token Morfar(this Application.Main.Dto.MercadosLivres.TokenDto dto,string empresaReferencia,string usuarioReferencia)
        {
            // The test is by type, so a TokenDtoNull instance, which ProjectedAsDto produces for a
            // null token, maps back to null.
            if (!HelperObject.Is<Application.Main.Dto.MercadosLivres.TokenDtoNull>(dto))
            {
                // empresaReferencia and usuarioReferencia come from the parameters rather than the
                // DTO. The Id is taken from dto.Id, which the forward mapping does not set
                // directly.
                return FluentFactory<Domain.Main.Aggregates.MercadosLivresAgg.TokenFactory>
                        .Init()
                        .SetarEmpresaReferencia(empresaReferencia)
                        .SetarDataCriacao(dto.DataCriacao)
                        .SetarEscopo(dto.Escopo)
                        .SetarTipo(dto.Tipo)
                        .SetarTokenAcesso(dto.TokenAcesso)
                        .SetarTokenAtualizacao(dto.TokenAtualizacao)
                        .SetarUsuarioReferencia(usuarioReferencia)
                        .SetarValidade(dto.Validade)
                        .SetarIdUsuario(dto.IdUsuario)
                        .SetarId(dto.Id)
                        .Criar();
            }

            return null;
        }
    }
}
