using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios
{
    /// <summary>
    /// A Brazilian common name of a medicine (DCB, ANVISA list): its code, name and CAS number.
    /// </summary>
    [KnownType(typeof(DCBAnvisaDtoNull))]
    public class DCBAnvisaDto : BaseDto
    {
        public virtual string Codigo { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string Cas { get; set; } = string.Empty;
    }
}
