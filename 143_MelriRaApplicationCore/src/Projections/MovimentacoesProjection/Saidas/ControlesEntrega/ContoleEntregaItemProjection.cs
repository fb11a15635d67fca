/*
 * Converts delivery-control items between the domain type ControleEntregaItem and
 * ControleEntregaItemDto in both directions, one item at a time or as whole sequences. Morfar
 * builds an item through ControleEntregaItemBuilder, and ProjectedAsDto copies the entity's values
 * into a new DTO. The two collection methods first turn their input into a list with
 * ToListEmptyWhenNull, and then return either an empty sequence or a lazy Select over the
 * single-item method.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ControlesEntrega
{
    public static class ContoleEntregaItemProjection
    {
        /// <summary>
        /// Returns null when the DTO is the ControleEntregaItemDtoNull marker. Otherwise both
        /// reference strings go through ObjectId.Parse, which throws on an empty string or any text
        /// that is not a valid ObjectId. That makes these two fields required before the builder
        /// chain ever reaches Criar.
        /// </summary>
        public static ControleEntregaItem Morfar(this ControleEntregaItemDto entregaItemDto)
        {
            return entregaItemDto.Is<ControleEntregaItemDtoNull>()
                ? null
                : FluentFactory<ControleEntregaItemBuilder>.Init()
                    .SetarMovimentacaoReferencia(ObjectId.Parse(entregaItemDto.MovimentacaoReferencia))
                    .SetarProdutoEmpresaReferenia(ObjectId.Parse(entregaItemDto.ProdutoEmpresaReferencia))
                    .SetarQuantidadeDevolvida(entregaItemDto.QuantidadeDevolvida)
                    .SetarQuantidadeEntregue(entregaItemDto.QuantidadeEntregue)
                    .SetarQuantidade(entregaItemDto.Quantidade)
                    .SetarProdutoDescricao(entregaItemDto.ProdutoDescricao)
                    .SetarCodigoInterno(entregaItemDto.CodigoInterno)
                    .SetarUnidadeMedida(entregaItemDto.UnidadeMedida)
                    .SetarLocalizacao(entregaItemDto.Localizacao)
                    .SetarMarca(entregaItemDto.Marca)
                    .SetarPrecoUnitario(entregaItemDto.PrecoUnitario)
                    .Criar();
        }

        public static IEnumerable<ControleEntregaItem> MorfarCollection(
            this IEnumerable<ControleEntregaItemDto> itensDto)
        {
            // The list is made once here, so the Any check and the later Select read the same
            // materialised items.
            var itens = itensDto.ToListEmptyWhenNull();
            // Select is deferred, so Morfar runs again on every enumeration and each run yields
            // new ControleEntregaItem objects. Callers that need stable instances should
            // materialise the result.
            return !itens.Any() ? Enumerable.Empty<ControleEntregaItem>() : itens.Select(Morfar);
        }

        /// <summary>
        /// A null entity gives a ControleEntregaItemDtoNull instance rather than null, and Morfar
        /// turns that marker back into null. QuantidadePendente is written to the DTO here but
        /// never read back by Morfar, so it flows only from entity to DTO.
        /// </summary>
        public static ControleEntregaItemDto ProjectedAsDto(this ControleEntregaItem controleEntregaItem)
        {
            return controleEntregaItem.IsNull()
                ? new ControleEntregaItemDtoNull()
                : new ControleEntregaItemDto()
                {
                    Quantidade = controleEntregaItem.Quantidade,
                    QuantidadeEntregue = controleEntregaItem.QuantidadeEntregue,
                    MovimentacaoReferencia = controleEntregaItem.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                    QuantidadeDevolvida = controleEntregaItem.QuantidadeDevolvida,
                    ProdutoEmpresaReferencia = controleEntregaItem.ProdutoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    ProdutoDescricao = controleEntregaItem.ProdutoDescricao.ToStringEmptyWhenNull(),
                    QuantidadePendente = controleEntregaItem.QuantidadePendente,
                    CodigoInterno = controleEntregaItem.CodigoInterno.ToStringEmptyWhenNull(),
                    UnidadeMedida = controleEntregaItem.UnidadeMedida.ToStringEmptyWhenNull(),
                    Localizacao = controleEntregaItem.Localizacao.ToStringEmptyWhenNull(),
                    Marca = controleEntregaItem.Marca.ToStringEmptyWhenNull(),
                    PrecoUnitario = controleEntregaItem.PrecoUnitario
                };
        }

        public static IEnumerable<ControleEntregaItemDto> ProjectedAsCollectionDto(
            this IEnumerable<ControleEntregaItem> itens)
        {
            // As in MorfarCollection, the list is built once and the returned projection stays
            // lazy, calling ProjectedAsDto each time it is enumerated.
            var itensColection = itens.ToListEmptyWhenNull();
            return !itensColection.Any()
                ? Enumerable.Empty<ControleEntregaItemDto>()
                : itensColection.Select(ProjectedAsDto);
        }
    }
}
