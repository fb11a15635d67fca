/*
 * Converts quick-menu items between the domain entity and transfer objects, in both directions,
 * plus a mobile form that can also carry one printer's settings. Each collection method first
 * turns its input into a list, returns an empty sequence when there are no items, and otherwise
 * maps every element through the matching single-item method. Nested components and menu groups
 * are handed to their own projections, so changes to those shapes belong there.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido
{
    public static class ItemMenuProjection
    {
        public static ItemMenuRapidoDto ProjectedAsDto(this ItemMenuRapido itemMenu)
        {
            if (HelperObject.IsNull(itemMenu))
            {
                // A missing item is projected as the null-object DTO subtype rather than null;
                // Morfar checks for this subtype and turns it back into null, so the two
                // directions stay symmetric.
                return new ItemMenuRapidoDtoNull();
            }

            return new ItemMenuRapidoDto
            {
                Id = itemMenu.Id.ToStringEmptyWhenDefault(),
                Ordem = itemMenu.Ordem,
                ProdutoEmpresaReferencia = itemMenu.ProdutoEmpresaReferencia.ToString(),
                DescricaoTela = itemMenu.DescricaoTela.ToStringEmptyWhenNull(),
                Quantidade = itemMenu.Quantidade,
                Componentes = itemMenu.Componentes.ProjectedAsCollectionDto(),
                Visivel = itemMenu.Visivel ?? true,
                ItemBase = itemMenu.ItemBase,
                GruposMenuRapido = GrupoComplementoMenuProjection.ProjectedAsCollectionDto(itemMenu.GruposMenu)
            };
        }

        public static IEnumerable<ItemMenuRapidoDto> ProjectedAsCollectionDto(this IEnumerable<ItemMenuRapido> itensMenu)
        {
            var itensMenuAux = itensMenu.ToListEmptyWhenNull();

            if (!itensMenuAux.Any())
            {
                // The empty sequence is typed with the null-object subtype and returned through
                // interface covariance; since it has no elements, callers see no difference from
                // an empty sequence of the base DTO.
                var itensRapidosDtoNull = Enumerable.Empty<ItemMenuRapidoDtoNull>();
                return itensRapidosDtoNull;
            }
            // Select is deferred, so each item is only projected when the caller enumerates the
            // result, and enumerating it twice projects the items twice.
            return itensMenuAux.Select(ProjectedAsDto);
        }

        public static ItemMenuRapido Morfar(this ItemMenuRapidoDto dto)
        {
            // Both a real null and the null-object subtype map to null, mirroring the projection
            // direction.
            if (HelperObject.IsNull(dto) || HelperObject.Is<ItemMenuRapidoDtoNull>(dto))
            {
                return null;
            }

            // Every DTO field, including the id and the nested component and group collections, is
            // set on the builder before Build produces the entity.
            return ItemMenuRapido.Criar()
                .ComDescricaoTela(dto.DescricaoTela)
                .ComQuantidade(dto.Quantidade)
                .ComOrdem(dto.Ordem)
                .ComProdutoEmpresaReferencia(dto.ProdutoEmpresaReferencia)
                .ComComponentes(dto.Componentes.MorfarCollection())
                .ComVisivel(dto.Visivel)
                .ComItemBase(dto.ItemBase)
                .ComId(dto.Id)
                .ComGruposMenu(dto.GruposMenuRapido.MorfarCollection())
                .Build();
        }

        public static IEnumerable<ItemMenuRapido> MorfarCollection(this IEnumerable<ItemMenuRapidoDto> dtos)
        {
            var dtosAux = dtos.ToListEmptyWhenNull();
            return dtosAux.Any() == false ? Enumerable.Empty<ItemMenuRapido>() : dtosAux.Select(Morfar);
        }

        public static ItemMenuRapidoMobileDto ProjectedAsMobileDto(this ItemMenuRapido itemMenu, Impressora impressora)
        {
            if (HelperObject.IsNull(itemMenu))
            {
                // Unlike the standard projection, a null item here yields a default mobile DTO,
                // not a null-object subtype.
                return new ItemMenuRapidoMobileDto();
            }

            var itemMenuDto = new ItemMenuRapidoMobileDto
            {
                Id = itemMenu.Id.ToStringEmptyWhenDefault(),
                Ordem = itemMenu.Ordem,
                ProdutoEmpresaReferencia = itemMenu.ProdutoEmpresaReferencia.ToString(),
                DescricaoTela = itemMenu.DescricaoTela.ToStringEmptyWhenNull(),
                QuantidadeVender = itemMenu.Quantidade,
                GruposMenuRapido = GrupoComplementoMenuProjection.ProjectedAsCollectionMobileDto(itemMenu.GruposMenu),
                Componentes = itemMenu.Componentes.ProjectedAsCollectionDto(),
                MinimoObservacao = itemMenu.MinimoPredefinicoes,
                MaximoObservacao = itemMenu.MaximoPredefinicoes,
                MinimoAdicional = itemMenu.MinimoAdicional,
                MaximoAdicional = itemMenu.MaximoAdicional,
                Visivel = itemMenu.Visivel ?? true,
                ItemBase = itemMenu.ItemBase,
            };

            // With no printer given, the DTO is returned without any printer fields set.
            if (!HelperObject.IsNotNull(impressora)) return itemMenuDto;

            itemMenuDto.ImpressoraReferencia = impressora.Id.ToStringEmptyWhenDefault();
            itemMenuDto.ImprimirEmFormadoDeEtiquetaDeConsumo = impressora.ImprimirEmFormadoDeEtiquetaDeConsumo;
            itemMenuDto.AvancoPapel = impressora.AvancoPapel;
            itemMenuDto.CaminhoImpressora = impressora.Caminho.ToStringEmptyWhenNull();

            return itemMenuDto;
        }

        public static IEnumerable<ItemMenuRapidoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ItemMenuRapido> itensMenu, Impressora impressora)
        {
            var itensMenuAux = itensMenu.ToListEmptyWhenNull();

            // The same printer instance is passed to every item, so all projected items share the
            // same printer settings.
            return !itensMenuAux.Any() ? Enumerable.Empty<ItemMenuRapidoMobileDto>() : itensMenuAux.Select(i => i.ProjectedAsMobileDto(impressora));
        }
    }
}
