/*
 * Wraps a listing's image sequence, which starts empty rather than null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Shopees
{
    public class ImagemDto
    {
        public virtual IEnumerable<ImagemAnuncioDto> Imagens { get; set; } = Enumerable.Empty<ImagemAnuncioDto>();
    }
}
