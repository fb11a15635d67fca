/*
 * Maps the e-mail template entity EmailModelo to and from EmailModeloDto, one item at a time or as
 * a sequence. A missing entity becomes an EmailModeloDtoNull, and the Morfar side checks for that
 * type to turn it back into null.
 */
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class EmailModeloProjection
    {
        public static EmailModeloDto ProjectedAsDto(this EmailModelo emailModelo)
        {
            // A null entity yields a new EmailModeloDtoNull. Otherwise the four text fields are
            // copied with null strings turned into empty ones, and the DTO then goes through its
            // own ProjectedAsDto(emailModelo) call.
            return !HelperObject.IsNull(emailModelo) ? (EmailModeloDto)new EmailModeloDto
            {
                Descricao = HelperString.ToStringEmptyWhenNull(emailModelo.Descricao),
                Assunto = HelperString.ToStringEmptyWhenNull(emailModelo.Assunto),
                Corpo = HelperString.ToStringEmptyWhenNull(emailModelo.Corpo),
                EmailParaResposta = HelperString.ToStringEmptyWhenNull(emailModelo.EmailParaResposta)
            }.ProjectedAsDto(emailModelo) : new EmailModeloDtoNull();
        }

        public static IEnumerable<EmailModeloDto> ProjectedAsCollectionDto(this IEnumerable<EmailModelo> emailModelo)
        {
            var itens = HelperIEnumerable.ToListEmptyWhenNull(emailModelo);

            // Select is lazy, so entities are projected again on each enumeration. A null input
            // and an empty input both give an empty List<EmailModeloDtoNull>.
            return itens.Any() ? itens.Select(ProjectedAsDto) : new List<EmailModeloDtoNull>();
        }

        public static EmailModelo Morfar(this EmailModeloDto emailModeloDto)
        {
            // An EmailModeloDtoNull maps back to null. Any other DTO is built through the factory,
            // with Ativo, Versao and Id set alongside the text fields.
            return !HelperObject.Is<EmailModeloDtoNull>(emailModeloDto) ? FluentFactory<EmailModeloFactory>.Init()
                .SetarAtivo(emailModeloDto.Ativo)
                .SetarVersao(emailModeloDto.Versao)
                .SetarId(emailModeloDto.Id)
                .SetarDescricao(emailModeloDto.Descricao)
                .SetarAssunto(emailModeloDto.Assunto)
                .SetarCorpo(emailModeloDto.Corpo)
                .SetarEmailParaResposta(emailModeloDto.EmailParaResposta).Criar() : null;
        }

        public static IEnumerable<EmailModelo> MorfarCollection(this IEnumerable<EmailModeloDto> emailModeloDto)
        {
            // Worked trace: ProjectedAsCollectionDto(null) returns an empty
            // List<EmailModeloDtoNull>, which passes this Is check, so the round trip gives null
            // rather than an empty sequence. Any other sequence is mapped lazily, and single
            // EmailModeloDtoNull items become null entries.
            return !HelperObject.Is<IEnumerable<EmailModeloDtoNull>>(emailModeloDto) ? emailModeloDto.Select(Morfar) : null;
        }
    }
}
