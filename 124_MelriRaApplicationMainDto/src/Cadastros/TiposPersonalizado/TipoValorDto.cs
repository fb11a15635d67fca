/*
 * Value kind for custom types: a numeric code with a description, with TipoValorDtoNull as its
 * serializable subtype.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    [KnownType(typeof(TipoValorDtoNull))]
    public class TipoValorDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
