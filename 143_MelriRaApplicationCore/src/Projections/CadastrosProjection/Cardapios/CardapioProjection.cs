/*
 * Converts cardapio aggregates to and from the DTOs the application layer exchanges, and builds
 * the lighter mobile DTO. Nested parts (impressora, menu items, Ifood settings) are handed to
 * their own projection extensions, so a cardapio projection also runs those. Null input becomes a
 * CardapioDtoNull or an empty mobile DTO, and Morfar turns a null or CardapioDtoNull back into a
 * null domain object. The collection methods return lazy Select sequences, so each element is
 * projected, and any exception thrown, only when the caller enumerates the result.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core;
using System;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Cardapios
{
    public static class CardapioProjection
    {
        public static CardapioDto ProjectedAsDto(this Cardapio cardapio)
        {
            if (cardapio.IsNull())
                return new CardapioDtoNull();

            // The built DTO and the cardapio viewed as Entity go to another ProjectedAsDto
            // overload, whose result is cast back to CardapioDto.
            return (CardapioDto)new CardapioDto
            {
                Descricao = cardapio.Descricao.ToStringEmptyWhenNull(),
                Imagem = cardapio.Imagem,
                Impressora = cardapio.Impressora.ProjectedAsDto(),
                ItensCardapio = cardapio.ItensCardapio.ProjectedAsCollectionDto(),
                MostrarOnline = cardapio.MostrarOnline,
                MostrarPedirMenu = cardapio.MostrarPedirMenu,
                MostrarDeliveryOnline = cardapio.MostrarDeliveryOnline,
                Ifood = cardapio.Ifood.ProjectedAsDto(cardapio.MostrarDeliveryOnline),
                Caracteristica = cardapio.Caracteristica.ToStringEmptyWhenNull()
            }
            .ProjectedAsDto(cardapio as Entity);
        }

        public static IEnumerable<CardapioDto> ProjectedAsCollectionDto(this IEnumerable<Cardapio> cardapios)
        {
            List<Cardapio> cardapiosList = cardapios.ToListEmptyWhenNull();
            // An empty or null source yields an empty sequence typed as CardapioDtoNull, which is
            // usable as IEnumerable<CardapioDto> through covariance.
            return cardapiosList.Any() ? cardapiosList.Select(ProjectedAsDto) : Enumerable.Empty<CardapioDtoNull>();
        }

        /// <summary>
        /// empresaReferencia comes from the caller, not from the DTO, and must be a valid ObjectId
        /// string, because ObjectId.Parse throws otherwise.
        /// </summary>
        public static Cardapio Morfar(this CardapioDto dto, string empresaReferencia)
        {
            // Both a real null and the CardapioDtoNull placeholder are treated as "no cardapio",
            // mirroring what ProjectedAsDto produces for a null entity.
            if (dto.IsNull() || (dto.Is<CardapioDtoNull>())) 
                return null;

            return FluentFactory<CardapioFactory>.Init()
                .SetarAtivo(dto.Ativo)
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarDescricao(dto.Descricao)
                .SetarEmpresaReferencia(MongoDB.Bson.ObjectId.Parse(empresaReferencia))
                .SetarImagem(dto.Imagem)
                .SetarImpressora(dto.Impressora.Morfar())
                .SetarItens(dto.ItensCardapio.MorfarCollection())
                .SetarMostrarOnline(dto.MostrarOnline)
                .SetarMostrarPedirMenu(dto.MostrarPedirMenu)
                .SetarMostrarDeliveryOnline(dto.MostrarDeliveryOnline)
                .SetarIfood(dto.Ifood.Morfar())
                .SetarCaracteristica(dto.Caracteristica.ToStringEmptyWhenNull())
                .Build();
        }

        /// <summary>
        /// A null cardapio returns a default CardapioMobileDto rather than null.
        /// </summary>
        public static CardapioMobileDto ProjectedAsMobileDto(this Cardapio cardapio)
        {
            try
            {
                if (cardapio.IsNull())
                    return new CardapioMobileDto();

                CardapioMobileDto dto = new CardapioMobileDto
                {
                    Ativo = cardapio.Ativo,
                    Id = cardapio.Id.ToString(),
                    Descricao = cardapio.Descricao.ToStringEmptyWhenNull(),
                    EmpresaReferencia = cardapio.EmpresaReferencia.ToString(),
                    Ordem = cardapio.ObterOrdem(),
                    ItensCardapio = cardapio.ItensCardapio.Where(x => x.Visivel != false).ProjectedAsCollectionMobileDto(cardapio.Impressora),
                    ImagemBase64 = Convert.ToBase64String(cardapio.Imagem.Decompress()),
                    MostrarPedirMenu = cardapio.MostrarPedirMenu,
                    Caracteristica = cardapio.Caracteristica.ToStringEmptyWhenNull()
                };

                return dto;
            }
            catch (Exception )
            {
                // The logger factory is set just before logging, and the exception is then
                // rethrown with `throw;` so the caller sees the original stack trace.
                LoggerFactory.SetCurrent(new MelriRa.Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"Cardapio ID: {cardapio.Id}");
                throw;
            }
        }

        public static IEnumerable<CardapioMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<Cardapio> cardapios)
        {
            List<Cardapio> cardapiosList = cardapios.ToListEmptyWhenNull();
            return cardapiosList.Any() ? cardapiosList.Select(ProjectedAsMobileDto) : Enumerable.Empty<CardapioMobileDto>();
        }
    }
}
