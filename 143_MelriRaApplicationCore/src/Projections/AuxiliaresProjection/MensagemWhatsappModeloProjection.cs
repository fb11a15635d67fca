/*
 * Maps WhatsApp message templates between domain and DTO, singly and as collections, using
 * null-object DTOs to mark missing data in both directions. Only Descricao and Mensagem are set
 * explicitly before the DTO and entity go to another ProjectedAsDto overload. Morfar also reads
 * Ativo, Versao and Id back from the DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.MensagensWhatsappModelo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class MensagemWhatsappModeloProjection
    {
        public static MensagemWhatsappModeloDto ProjectedAsDto(this MensagemWhatsappModelo mensagemModelo)
        {
            return mensagemModelo.IsNull()
             ? new MensagemWhatsappModeloDtoNull()
             : new MensagemWhatsappModeloDto
             {
                 Descricao = mensagemModelo.Descricao.ToStringEmptyWhenNull(),
                 Mensagem = mensagemModelo.Mensagem.ToStringEmptyWhenNull()
             }.ProjectedAsDto(mensagemModelo);
        }

        public static IEnumerable<MensagemWhatsappModeloDto> ProjectedAsCollectionDto(this IEnumerable<MensagemWhatsappModelo> mensagemModelo)
        {
            var mensagens = mensagemModelo.ToListEmptyWhenNull();
            // Null or empty input returns an empty List<MensagemWhatsappModeloDtoNull>; otherwise
            // the result is a lazy Select.
            return mensagens.Any() ? mensagens.Select(ProjectedAsDto) : new List<MensagemWhatsappModeloDtoNull>();
        }

        public static MensagemWhatsappModelo Morfar(this MensagemWhatsappModeloDto mensagemModeloDto)
        {
            return mensagemModeloDto.Is<MensagemWhatsappModeloDtoNull>()
                ? null
                : FluentFactory<MensagemWhatsappModeloFactory>
                  .Init()
                  .SetarAtivo(mensagemModeloDto.Ativo)
                  .SetarVersao(mensagemModeloDto.Versao)
                  .SetarId(mensagemModeloDto.Id)
                  .SetarDescricao(mensagemModeloDto.Descricao)
                  .SetarMensagem(mensagemModeloDto.Mensagem)
                  .Criar();
        }

        public static IEnumerable<MensagemWhatsappModelo> MorfarCollection(this IEnumerable<MensagemWhatsappModeloDto> mensagemModeloDto)
        {
            // The type test targets the type of the empty fallback list built by
            // ProjectedAsCollectionDto, so that case maps back to null instead of an empty
            // sequence. Otherwise Morfar runs lazily per item and turns each
            // MensagemWhatsappModeloDtoNull element into null.
            return mensagemModeloDto.Is<IEnumerable<MensagemWhatsappModeloDtoNull>>()
                ? null
                : mensagemModeloDto.Select(Morfar);
        }
    }
}
