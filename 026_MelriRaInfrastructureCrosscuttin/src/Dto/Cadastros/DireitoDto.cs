using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros
{
    /// <summary>
    /// A right that a profile grants in a module (Right.Direitos), by its code and name.
    /// </summary>
    [KnownType(typeof(DireitoDtoNull))]
    public class DireitoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
