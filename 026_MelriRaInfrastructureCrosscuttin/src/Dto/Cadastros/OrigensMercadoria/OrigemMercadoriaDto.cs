using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria
{
    /// <summary>
    /// The origin of a good (national, imported, ...) as the ICMS tax situation writes it, by its
    /// code.
    /// </summary>
    [KnownType(typeof(OrigemMercadoriaDtoNull))]
    public class OrigemMercadoriaDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
