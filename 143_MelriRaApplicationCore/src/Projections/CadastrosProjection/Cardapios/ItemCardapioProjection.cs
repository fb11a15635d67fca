/*
 * Maps menu items between the domain ItemCardapio and two DTO shapes: ItemCardapioDto for editing,
 * and ItemCardapioMobileDto for a mobile client, which also carries the settings of one printer.
 * Additions and components go through ItemAdicionalProjection and ComponenteProjection in both
 * directions. Morfar rebuilds the entity through the ItemCardapio.Criar builder. A null item
 * becomes ItemCardapioDtoNull in the editing shape, but a plain ItemCardapioMobileDto with default
 * values in the mobile shape. The collection methods return empty sequences for null or empty
 * input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Cardapios
{
    public static class ItemCardapioProjection
    {
        public static ItemCardapioDto ProjectedAsDto(this ItemCardapio itemCardapio)
        {
            if (HelperObject.IsNull(itemCardapio))
            {
                return new ItemCardapioDtoNull();
            }

            var itemCardapioDto = new ItemCardapioDto
                {
                    Id = itemCardapio.Id.ToStringEmptyWhenDefault(),
                    Ordem = itemCardapio.Ordem,
                    ProdutoEmpresaReferencia = itemCardapio.ProdutoEmpresaReferencia.ToString(),
                    DescricaoTela = itemCardapio.DescricaoTela.ToStringEmptyWhenNull(),
                    Observacoes = itemCardapio.Observacoes,
                    Quantidade = itemCardapio.Quantidade,
                    Adicionais = ItemAdicionalProjection.ProjectedAsCollectionDto(itemCardapio.Adicionais),
                    Componentes = ComponenteProjection.ProjectedAsCollectionDto(itemCardapio.Componentes),
                    MinimoObservacao = itemCardapio.MinimoObservacao,
                    MaximoObservacao = itemCardapio.MaximoObservacao,
                    MinimoAdicional = itemCardapio.MinimoAdicional,
                    MaximoAdicional = itemCardapio.MaximoAdicional,
                    Visivel = itemCardapio.Visivel ?? true
                };
            

            return itemCardapioDto;
        }

        public static IEnumerable<ItemCardapioDto> ProjectedAsCollectionDto(this IEnumerable<ItemCardapio> itensCardapio)
        {
            var itens = itensCardapio.ToListEmptyWhenNull();
            if (!itens.Any())
            {
                // Empty input gives an empty sequence typed with the null-object element.
                // Non-empty input is projected lazily, once per enumeration.
                return Enumerable.Empty<ItemCardapioDtoNull>();
            }
            return itens.Select(ProjectedAsDto);
        }

        public static ItemCardapio Morfar(this ItemCardapioDto dto)
        {
            // Both a null reference and the null-object DTO map to null, so callers of
            // MorfarCollection may receive null entries.
            if (HelperObject.IsNull(dto) || dto.Is<ItemCardapioDtoNull>())
            {
                return null;
            }

            return ItemCardapio.Criar()
              .ComDescricaoTela(dto.DescricaoTela)
              .ComQuantidade(dto.Quantidade)
              .ComObservacoes(dto.Observacoes)
              .ComOrdem(dto.Ordem)
              .ComProdutoEmpresaReferencia(dto.ProdutoEmpresaReferencia)
              .ComAdicionais(ItemAdicionalProjection.MorfarCollection(dto.Adicionais))
              .ComComponentes(ComponenteProjection.MorfarCollection(dto.Componentes))
              .ComMinimoObservacao(dto.MinimoObservacao)
              .ComMaximoObservacao(dto.MaximoObservacao)
              .ComMinimoAdicional(dto.MinimoAdicional)
              .ComMaximoAdicional(dto.MaximoAdicional)
              .ComVisivel(dto.Visivel)
              .ComId(dto.Id)
              .Build();
        }

        public static IEnumerable<ItemCardapio> MorfarCollection(this IEnumerable<ItemCardapioDto> dtos)
        {
            var itensDto = dtos.ToListEmptyWhenNull();
            if (!itensDto.Any())
            {
                // Unlike the per-item Morfar, an empty or null list gives an empty sequence, never
                // null.
                return Enumerable.Empty<ItemCardapio>();
            }
            return itensDto.Select(Morfar);
        }

        public static ItemCardapioMobileDto ProjectedAsMobileDto(this ItemCardapio itemCardapio, Impressora impressora)
        {
            if (HelperObject.IsNull(itemCardapio))
            {
                // The mobile shape has no null-object subclass here, so a null item yields a DTO
                // with default values.
                return new ItemCardapioMobileDto();
            }

            var itemCardapioDto = new ItemCardapioMobileDto
            {
                Id = itemCardapio.Id.ToStringEmptyWhenDefault(),
                Ordem = itemCardapio.Ordem,
                ProdutoEmpresaReferencia = itemCardapio.ProdutoEmpresaReferencia.ToString(),
                DescricaoTela = itemCardapio.DescricaoTela.ToStringEmptyWhenNull(),
                Observacoes = itemCardapio.Observacoes.Select(obs => new ObservacaoRestauranteMobileDto
                {
                    Observacao = obs.ToStringEmptyWhenNull()
                }),
                Adicionais = ItemAdicionalProjection.ProjectedAsCollectionDto(itemCardapio.Adicionais),
                QuantidadeVender = itemCardapio.Quantidade,
                Componentes = ComponenteProjection.ProjectedAsCollectionDto(itemCardapio.Componentes),
                MinimoObservacao = itemCardapio.MinimoObservacao,
                MaximoObservacao = itemCardapio.MaximoObservacao,
                MinimoAdicional = itemCardapio.MinimoAdicional,
                MaximoAdicional = itemCardapio.MaximoAdicional,
                Visivel = itemCardapio.Visivel ?? true
            };

            // Printer fields are filled only when a printer is given. Otherwise they keep the
            // mobile DTO's defaults.
            if (impressora.IsNotNull())
            {
                itemCardapioDto.ImpressoraReferencia = impressora.Id.ToStringEmptyWhenDefault();
                itemCardapioDto.ImprimirEmFormadoDeEtiquetaDeConsumo = impressora.ImprimirEmFormadoDeEtiquetaDeConsumo;
                itemCardapioDto.AvancoPapel = impressora.AvancoPapel;
                itemCardapioDto.CaminhoImpressora = impressora.Caminho.ToStringEmptyWhenNull();
            }
            
            return itemCardapioDto;
        }

        public static IEnumerable<ItemCardapioMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ItemCardapio> itensCardapio, Impressora impressora)
        {
            var itens = itensCardapio.ToListEmptyWhenNull();
            if (!itens.Any())
            {
                return Enumerable.Empty<ItemCardapioMobileDto>();
            }
            // The same printer is applied to every item. Projection is deferred until the result
            // is enumerated.
            return itens.Select(i => i.ProjectedAsMobileDto(impressora));
        }
    }
}
