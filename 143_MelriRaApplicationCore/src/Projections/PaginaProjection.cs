/*
 * Builds a PaginaEntityDto from a page request's Pagina and Tamanho and a list that has already
 * been projected; the list is stored as given and is not enumerated or paged here.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Projections
{
    public static class PaginaProjection
    {
        public static PaginaEntityDto ProjectedAsDto(this IPage pagina, IEnumerable<BaseDto> lista)
        {
            return new PaginaEntityDto()
            {
                Pagina = pagina.Pagina,
                Tamanho = pagina.Tamanho,
                Lista = lista
            };
        }
    }
}
