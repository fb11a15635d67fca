/*
 * Maps Shopee listing images between ImagemAnuncio and ImagemAnuncioDto, singly or as collections.
 * Both collection methods treat a null or empty source as an empty sequence.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class ImagemAnuncioProjection
    {
        /// <summary>
        /// There is no null-object branch here, so the image passed in must be non-null; null Url
        /// or Id values become empty strings.
        /// </summary>
        public static ImagemAnuncioDto ProjectedAsDto(this ImagemAnuncio imagem)
        {
            return new ImagemAnuncioDto
            {
                Url = imagem.Url.ToStringEmptyWhenNull(),
                Id = imagem.Id.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<ImagemAnuncioDto> ProjectedAsCollectionDto(this IEnumerable<ImagemAnuncio> imagens)
        {
            // The source is materialised once, so Any and the lazy Select read the same list.
            var lista = imagens.ToListEmptyWhenNull();

            return !lista.Any()
                ? Enumerable.Empty<ImagemAnuncioDto>()
                : lista.Select(ProjectedAsDto);
        }

        public static ImagemAnuncio Morfar(this ImagemAnuncioDto dto)
        {
            // Values are copied as they come; empty strings are not turned back into null.
            return ImagemAnuncio.Criar()
                                .ComUrl(dto.Url)
                                .ComId(dto.Id);
        }

        public static IEnumerable<ImagemAnuncio> MorfarCollection(this IEnumerable<ImagemAnuncioDto> dtos)
        {
            var lista = dtos.ToListEmptyWhenNull();

            return !lista.Any()
                 ? Enumerable.Empty<ImagemAnuncio>()
                 : lista.Select(Morfar);
        }
    }
}
