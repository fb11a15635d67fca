using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// One page of value objects returned by an IValueObjectService search.
    /// </summary>
    public class PaginaValueObjectDto : IPaginaDto
    {
        public IEnumerable<BaseDto> Lista { get; set; } = new List<BaseDto>();

        public short Pagina { get; set; }

        public int Tamanho { get; set; }
    }
}
