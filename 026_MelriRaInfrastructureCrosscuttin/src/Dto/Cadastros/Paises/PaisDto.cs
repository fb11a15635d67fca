using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises
{
    /// <summary>
    /// A country as the screens carry it: its Central Bank (BACEN) code and its name.
    /// </summary>
    [KnownType(typeof(PaisDtoNull))]
    public class PaisDto : BaseDto
    {
        public virtual int CodigoBacen { get; set; }
        public virtual string Nome { get; set; } = string.Empty;
    }
}
