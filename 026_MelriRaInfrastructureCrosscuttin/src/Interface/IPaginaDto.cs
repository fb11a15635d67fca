/*
 * Mutable page of results: a sequence of BaseDto items together with the page number and page size
 * it represents.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IPaginaDto
    {
        IEnumerable<BaseDto> Lista { get; set; }

        short Pagina { get; set; }

        int Tamanho { get; set; }
    }
}
