using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros
{
    /// <summary>
    /// The system a profile belongs to, with the restrictions its modules offer.
    /// </summary>
    [KnownType(typeof(SistemaDtoNull))]
    public class SistemaDto : BaseDto
    {
        public virtual IEnumerable<RestricaoDto> Restricoes { get; set; } = new List<RestricaoDto>();
    }
}
