/*
 * Converts menu groups between the GrupoMenu aggregate and three DTO shapes: a full DTO, a slim
 * mobile DTO and an order-menu mobile DTO. Morfar rebuilds the aggregate from the full DTO through
 * the fluent GrupoMenuFactory. A null aggregate becomes the GrupoMenuRapidoDtoNull sentinel in the
 * full projection, and Morfar turns that sentinel back into null, so absence survives a round
 * trip. Each collection method lists its input and returns an empty sequence when the list has no
 * items; otherwise it maps the elements with the matching single-item projection. Nested
 * additions, bonuses and the price table are handled by their own projection extensions.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido
{
    public static class GrupoMenuProjection
    {
        /// <summary>
        /// Fills a new GrupoMenuRapidoDto and passes it, together with the aggregate, to
        /// EntityProjection.ProjectedAsDto, whose result is cast back to GrupoMenuRapidoDto. The
        /// price table appears twice: as a DTO projected from ObterTabelaPreco, and as the
        /// TabelaPrecoReferencia string.
        /// </summary>
        public static GrupoMenuRapidoDto ProjectedAsDto(this GrupoMenu grupoMenu)
        {
            return grupoMenu.IsNull()
                ? new GrupoMenuRapidoDtoNull()
                : (GrupoMenuRapidoDto)EntityProjection.ProjectedAsDto(new GrupoMenuRapidoDto()
                {
                    Descricao = grupoMenu.Descricao.ToStringEmptyWhenNull(),
                    QuantidadeMinima = grupoMenu.QuantidadeMinima,
                    QuantidadeMaxima = grupoMenu.QuantidadeMaxima,
                    ValorBonificacaoPorItem = grupoMenu.ValorBonificacaoPorItem,
                    Imagem = grupoMenu.Imagem.ToArrayByteEmptyWhenNull(),
                    TipoGrupo = grupoMenu.TipoGrupo,
                    Adicionais = grupoMenu.Adicionais.ProjectedAsCollectionDto(),
                    Bonificacoes = grupoMenu.Bonificacoes.ProjectedAsCollectionDto(),
                    PredefinicoesCadastradas = grupoMenu.PredefinicoesCadastradas,
                    PredefinicoesSelecionadas = grupoMenu.PredefinicoesSelecionadas,
                    UtilizarItemMaiorValor = grupoMenu.UtilizarItemMaiorValor,
                    Observacao = grupoMenu.Observacao.ToStringEmptyWhenNull(),
                    TabelaPreco = grupoMenu.ObterTabelaPreco().ProjectedAsDto(),
                    TabelaPrecoReferencia = grupoMenu.TabelaPrecoReferencia.ToStringEmptyWhenDefault()
                }, grupoMenu);
        }

        public static IEnumerable<GrupoMenuRapidoDto> ProjectedAsCollectionDto(this IEnumerable<GrupoMenu> formatosAro)
        {
            var grupos = formatosAro.ToListEmptyWhenNull();

            if (!grupos.Any())
            {
                // The typed local lets the sentinel-typed empty sequence convert to the declared
                // return type through IEnumerable covariance.
                IEnumerable<GrupoMenuRapidoDto> dtosVazios = Enumerable.Empty<GrupoMenuRapidoDtoNull>();
                return dtosVazios;
            }

            // Select is deferred, so the groups are projected again each time the result is
            // enumerated.
            return grupos.Select(ProjectedAsDto);
        }

        /// <summary>
        /// A null group yields a default GrupoMenuRapidoMobileDto rather than a sentinel. This
        /// shape carries no additions, bonuses, predefinitions or price table, and it sends the
        /// image decompressed and Base64-encoded as text.
        /// </summary>
        public static GrupoMenuRapidoMobileDto ProjectedAsMobileDto(this GrupoMenu grupoMenu)
        {
            return grupoMenu.IsNull()
                ? new GrupoMenuRapidoMobileDto()
                : new GrupoMenuRapidoMobileDto()
                {
                    Descricao = grupoMenu.Descricao.ToStringEmptyWhenNull(),
                    QuantidadeMinima = grupoMenu.QuantidadeMinima,
                    QuantidadeMaxima = grupoMenu.QuantidadeMaxima,
                    ValorBonificacaoPorItem = grupoMenu.ValorBonificacaoPorItem,
                    ImagemBase64 = System.Convert.ToBase64String(HelperImage.Decompress(grupoMenu.Imagem)),
                    TipoGrupo = grupoMenu.TipoGrupo,
                };
        }

        public static IEnumerable<GrupoMenuRapidoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<GrupoMenu> formatosAro)
        {
            var grupos = formatosAro.ToListEmptyWhenNull();

            if (!grupos.Any())
                return Enumerable.Empty<GrupoMenuRapidoMobileDto>();

            return grupos.Select(ProjectedAsMobileDto);
        }

        public static GrupoMenuRapidoPedirMenuMobileDto ProjectedAsPedirMenuMobileDto(this GrupoMenu grupoMenu)
        {
            // Unlike the plain mobile projection, this one decodes the image only when Imagem is
            // non-null and holds at least one byte; otherwise ImagemBase64 is an empty string. The
            // Id and Ativo flag are included here as well.
            return grupoMenu.IsNull()
                ? new GrupoMenuRapidoPedirMenuMobileDto()
                : new GrupoMenuRapidoPedirMenuMobileDto()
                {
                    Id = grupoMenu.Id.ToStringEmptyWhenDefault(),
                    Ativo = grupoMenu.Ativo,
                    Descricao = grupoMenu.Descricao.ToStringEmptyWhenNull(),
                    QuantidadeMinima = grupoMenu.QuantidadeMinima,
                    QuantidadeMaxima = grupoMenu.QuantidadeMaxima,
                    ValorBonificacaoPorItem = grupoMenu.ValorBonificacaoPorItem,
                    UtilizarItemMaiorValor = grupoMenu.UtilizarItemMaiorValor,
                    Observacao = grupoMenu.Observacao.ToStringEmptyWhenNull(),
                    ImagemBase64 = grupoMenu.Imagem.IsNotNull() && grupoMenu.Imagem.Any() ? System.Convert.ToBase64String(HelperImage.Decompress(grupoMenu.Imagem)) : string.Empty,
                    TipoGrupo = grupoMenu.TipoGrupo,
                    TabelaPrecoReferencia = grupoMenu.TabelaPrecoReferencia.ToStringEmptyWhenDefault(),
                    Adicionais = grupoMenu.Adicionais.ProjectedAsCollectionDto(),
                    Bonificacoes = grupoMenu.Bonificacoes.ProjectedAsCollectionDto(),
                    PredefinicoesCadastradas = grupoMenu.PredefinicoesCadastradas.ToListEmptyWhenNull(),
                    PredefinicoesSelecionadas = grupoMenu.PredefinicoesSelecionadas.ToListEmptyWhenNull()
                };
        }

        /// <summary>
        /// Uses the same listing, empty check and deferred mapping as the other collection methods.
        /// </summary>
        public static IEnumerable<GrupoMenuRapidoPedirMenuMobileDto> ProjectedAsCollectionPedirMenuMobileDto(this IEnumerable<GrupoMenu> gruposMenu)
        {
            var grupos = gruposMenu.ToListEmptyWhenNull();

            if (!grupos.Any())
                return Enumerable.Empty<GrupoMenuRapidoPedirMenuMobileDto>();

            return grupos.Select(ProjectedAsPedirMenuMobileDto);
        }

        public static GrupoMenu Morfar(this GrupoMenuRapidoDto dto)
        {
            // Only the sentinel type maps to null; any other dto is passed field by field to the
            // factory, and Criar builds the aggregate. The price table reference is read from
            // TabelaPreco.Id rather than from the TabelaPrecoReferencia string, and ObjectId.Empty
            // is used when TabelaPreco or its Id is null.
            return dto.Is<GrupoMenuRapidoDtoNull>()
                ? null
                : FluentFactory<GrupoMenuFactory>
                .Init()
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarAtivo(dto.Ativo)
                .SetarDescricao(dto.Descricao)
                .SetarQuantidadeMinima(dto.QuantidadeMinima)
                .SetarQuantidadeMaxima(dto.QuantidadeMaxima)
                .SetarValorBonificacaoPorItem(dto.ValorBonificacaoPorItem)
                .SetarImagem(dto.Imagem)
                .SetarTipoGrupoMenu(dto.TipoGrupo)
                .SetarAdicionais(dto.Adicionais.MorfarCollection())
                .SetarBonificacoes(dto.Bonificacoes.MorfarCollection())
                .SetarPredefinicoesCadastradas(dto.PredefinicoesCadastradas)
                .SetarPredefinicoesSelecionadas(dto.PredefinicoesSelecionadas)
                .SetarUtilizarItemMaiorValor(dto.UtilizarItemMaiorValor)
                .SetarObservacao(dto.Observacao)
                .SetarTabelaPrecoReferencia(dto.TabelaPreco?.Id?.TryParseReferencia() ?? MongoDB.Bson.ObjectId.Empty)
                .Criar();
        }
    }
}
