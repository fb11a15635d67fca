using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios
{
    /// <summary>
    /// A city as the screens carry it: its IBGE code, name and state.
    /// </summary>
    [KnownType(typeof(MunicipioDtoNull))]
    public class MunicipioDto : BaseDto
    {
        public virtual int CodigoIbge { get; set; }
        public virtual string Nome { get; set; } = string.Empty;
        public virtual UFDto UF { get; set; } = new UFDtoNull();
    }
}
