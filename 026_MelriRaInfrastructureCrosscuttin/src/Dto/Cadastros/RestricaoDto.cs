using MelriRa.Infrastructure.Crosscutting.Module;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros
{
    /// <summary>
    /// A module that a profile restricts, with the rights it grants there.
    /// </summary>
    [KnownType(typeof(RestricaoDtoNull))]
    public class RestricaoDto : BaseDto
    {
        public virtual Modulo Modulo { get; set; }
        public virtual IEnumerable<DireitoDto> Direitos { get; set; } = new List<DireitoDto>();
        public virtual bool ExibirNoModuloPerfis { get; set; }
    }
}
