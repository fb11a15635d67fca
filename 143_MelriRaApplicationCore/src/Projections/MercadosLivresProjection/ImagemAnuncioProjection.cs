/*
 * Converts advertisement images between ImagemAnuncio and ImagemAnuncioDto, with Url as the only
 * field carried in either direction.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Domain.Main.Aggregates.MercadosLivresAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MercadosLivresProjection
{
    public static class ImagemAnuncioProjection
    {
        public static ImagemAnuncioDto ProjectedAsDto(this ImagemAnuncio imagem)
        {
            return new ImagemAnuncioDto
            {
                Url = imagem.Url.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Projection is deferred through Select, so each enumeration rebuilds the DTOs; an input
        /// with no elements gives an empty sequence.
        /// </summary>
        public static IEnumerable<ImagemAnuncioDto> ProjectedAsCollectionDto(this IEnumerable<ImagemAnuncio> imagens)
        {
            var listImagem = imagens.ToListEmptyWhenNull();

            return listImagem.Any()
                ? listImagem.Select(item => item.ProjectedAsDto())
                : Enumerable.Empty<ImagemAnuncioDto>();
        }

        /// <summary>
        /// Url is handed to ComUrl without IsEmptyUseNull, unlike the string fields in the Anuncio
        /// mapping.
        /// </summary>
        public static ImagemAnuncio Morfar(this ImagemAnuncioDto dto)
        {
            return ImagemAnuncio.Criar().ComUrl(dto.Url);
        }

        /// <summary>
        /// Follows the same deferred pattern as ProjectedAsCollectionDto, building the entities
        /// through Morfar.
        /// </summary>
        public static IEnumerable<ImagemAnuncio> MorfarCollection(this IEnumerable<ImagemAnuncioDto> dtos)
        {
            var listImagemAnuncioDto = dtos.ToListEmptyWhenNull();

            return listImagemAnuncioDto.Any()
                ? listImagemAnuncioDto.Select(Morfar)
                : Enumerable.Empty<ImagemAnuncio>();
        }
    }
}
