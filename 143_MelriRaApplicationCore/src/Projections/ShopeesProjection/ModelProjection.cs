/*
 * Maps listing variations between Model and ModelDto. ProjectedAsDto and Morfar each copy the same
 * twelve fields, from Id to ModelIdShopee, with no empty-string handling. The collection methods
 * apply them lazily to each element.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class ModelProjection
    {
        /// <summary>
        /// Unlike the Anuncio mapping, strings such as Nome, Sku and UrlImagem are copied as they
        /// are, so a null stays null in the DTO.
        /// </summary>
        public static ModelDto ProjectedAsDto(this Model model)
        {
            return new ModelDto
            {
                Id = model.Id,

                Nome = model.Nome,

                Linha = model.Linha,

                Coluna = model.Coluna,

                Variacao = model.Variacao,

                UrlImagem = model.UrlImagem,

                IdImagem = model.IdImagem,

                Preco = model.Preco,

                QuantidadeDisponivel = model.QuantidadeDisponivel,

                Sku = model.Sku,

                CodigoBarras = model.CodigoBarras,

                ModelIdShopee = model.ModelIdShopee
            };
        }

        public static IEnumerable<ModelDto> ProjectedAsCollectionDto(this IEnumerable<Model> models)
        {
            var modelsCollection = models.ToListEmptyWhenNull();

            // An empty list from ToListEmptyWhenNull short-circuits to an empty sequence;
            // otherwise each Model is projected only when the caller enumerates, and again on
            // every further enumeration.
            if (!modelsCollection.Any()) return Enumerable.Empty<ModelDto>();

            return modelsCollection.Select(ProjectedAsDto);
        }

        public static Model Morfar(this ModelDto dto)
        {
            return
                Model.Criar()
                .ComId(dto.Id)
                .ComNome(dto.Nome)
                .ComLinha(dto.Linha)
                .ComColuna(dto.Coluna)
                .ComVariacao(dto.Variacao)
                .ComUrlImagem(dto.UrlImagem)
                .ComIdImagem(dto.IdImagem)
                .ComPreco(dto.Preco)
                .ComQuantidadeDisponivel(dto.QuantidadeDisponivel)
                .ComSku(dto.Sku)
                .ComCodigoBarras(dto.CodigoBarras)
                .ComModelIdShopee(dto.ModelIdShopee);
        }

        public static IEnumerable<Model> MorfarCollection(this IEnumerable<ModelDto> dtos)
        {
            var datosCollection = dtos.ToListEmptyWhenNull();

            // Same pattern in the reverse direction; Morfar runs per element at enumeration time.
            if (!datosCollection.Any()) return Enumerable.Empty<Model>();

            return datosCollection.Select(Morfar);
        }
    }
}
