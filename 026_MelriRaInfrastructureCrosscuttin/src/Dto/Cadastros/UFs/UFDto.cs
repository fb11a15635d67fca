using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs
{
    /// <summary>
    /// A Brazilian state as the screens carry it: abbreviation, IBGE code, name and country.
    /// </summary>
    [KnownType(typeof(UFDtoNull))]
    public class UFDto : BaseDto
    {
        public virtual string Sigla { get; set; } = string.Empty;
        public virtual int CodigoIbge { get; set; }
        public virtual string Nome { get; set; } = string.Empty;
        public virtual PaisDto Pais { get; set; } = new PaisDtoNull();
    }
}
