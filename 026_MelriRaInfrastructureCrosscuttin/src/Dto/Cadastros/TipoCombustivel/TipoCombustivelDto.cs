using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel
{
    /// <summary>
    /// A kind of fuel, by its code and name.
    /// </summary>
    [KnownType(typeof(TipoCombustivelDtoNull))]
    public class TipoCombustivelDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
