/*
 * Maps the MenuRapido aggregate to web and mobile DTOs and rebuilds it from the web DTO. A null
 * menu becomes a MenuRapidoDtoNull on the web path and a blank MenuRapidoMobileDto on the mobile
 * path, and Morfar treats null and MenuRapidoDtoNull alike as no menu. The printer, the items and
 * the iFood settings go through their own projections in both directions. The mobile path also
 * drops hidden items, turns the compressed image into Base64, and logs the menu id before
 * rethrowing any failure.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido
{
    public static class MenuRapidoProjection
    {
        public static MenuRapidoDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.MenusRapido.MenuRapido menu)
        {
            if (HelperObject.IsNull(menu))
                return new MenuRapidoDtoNull();

            // After the menu-specific fields are filled, the trailing ProjectedAsDto(menu) is
            // applied to this DTO with the source menu. Its result is cast back to MenuRapidoDto.
            return (MenuRapidoDto)new MenuRapidoDto
            {
                Descricao = HelperString.ToStringEmptyWhenNull(menu.Descricao),
                Imagem = menu.Imagem,
                Impressora = ImpressoraProjection.ProjectedAsDto(menu.Impressora),
                ItensMenuRapido = ItemMenuProjection.ProjectedAsCollectionDto(menu.ItensMenuRapido),
                MostrarPedirMenu = menu.MostrarPedirMenu,
                MostrarDeliveryOnline = menu.MostrarDeliveryOnline,
                Ifood = IfoodMenuProjection.ProjectedAsDto(menu.Ifood, menu.MostrarDeliveryOnline),
                Caracteristica = HelperString.ToStringEmptyWhenNull(menu.Caracteristica)
            }.ProjectedAsDto(menu);
        }

        public static IEnumerable<MenuRapidoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.MenusRapido.MenuRapido> menus)
        {
            var menuList = HelperIEnumerable.ToListEmptyWhenNull(menus);
            // The empty case returns a sequence typed as MenuRapidoDtoNull, which fits
            // IEnumerable<MenuRapidoDto> through covariance. A non-empty list is projected lazily.
            if (!menuList.Any())
                return Enumerable.Empty<MenuRapidoDtoNull>();

            return menuList.Select(ProjectedAsDto);
        }

        public static Domain.Main.Aggregates.CadastrosAgg.MenusRapido.MenuRapido Morfar(this MenuRapidoDto dto, string empresaReferencia)
        {
            // The null-object DTO is treated like null, so converting it back yields no aggregate.
            if (HelperObject.IsNull(dto) || HelperObject.Is<MenuRapidoDtoNull>(dto)) return null;
            // empresaReferencia comes from the caller, not from the DTO. ObjectId.Parse throws if
            // it is not a valid ObjectId string, before Build ever runs.
            return FluentFactory<MenuRapidoFactory>.Init()
                .SetarAtivo(dto.Ativo)
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarDescricao(dto.Descricao)
                .SetarEmpresaReferencia(MongoDB.Bson.ObjectId.Parse(empresaReferencia))
                .SetarImagem(dto.Imagem)
                .SetarImpressora(dto.Impressora.Morfar())
                .SetarItens(dto.ItensMenuRapido.MorfarCollection())
                .SetarMostrarPedirMenu(dto.MostrarPedirMenu)
                .SetarMostrarDeliveryOnline(dto.MostrarDeliveryOnline)
                .SetarIfood(dto.Ifood.Morfar())
                .SetarCaracteristica(HelperString.ToStringEmptyWhenNull(dto.Caracteristica))
                .Build();
        }

        public static MenuRapidoMobileDto ProjectedAsMobileDto(this MenuRapido cardapio)
        {
            // The whole projection runs inside try, so a failure anywhere, including image
            // decoding, is logged with the menu id.
            try
            {
                if (HelperObject.IsNull(cardapio))
                    return new MenuRapidoMobileDto();

                return new MenuRapidoMobileDto
                {
                    Ativo = cardapio.Ativo,
                    Id = cardapio.Id.ToString(),
                    Descricao = HelperString.ToStringEmptyWhenNull(cardapio.Descricao),
                    EmpresaReferencia = cardapio.EmpresaReferencia.ToString(),
                    Ordem = cardapio.ObterOrdem(),
                    ItensMenu = ItemMenuProjection.ProjectedAsCollectionMobileDto(cardapio.ItensMenuRapido.Where(x => x.Visivel ?? true), cardapio.Impressora),
                    ImagemBase64 = Convert.ToBase64String(HelperImage.Decompress(cardapio.Imagem)),
                    MostrarPedirMenu = cardapio.MostrarPedirMenu,
                    Caracteristica = HelperString.ToStringEmptyWhenNull(cardapio.Caracteristica)
                };
            }
            catch (Exception)
            {
                // The logging factory is set to the TraceSource one before the log is created.
                // `throw;` then rethrows the original exception with its stack trace intact.
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"Menu ID: {cardapio.Id}");
                throw;
            }
        }

        public static IEnumerable<MenuRapidoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<MenuRapido> cardapios)
        {
            var list = HelperIEnumerable.ToListEmptyWhenNull(cardapios);
            // Null or empty input gives an empty sequence; otherwise each menu is projected
            // lazily, each through its own try/log/rethrow.
            if (!list.Any())
                return Enumerable.Empty<MenuRapidoMobileDto>();

            return list.Select(ProjectedAsMobileDto);
        }
    }
}
