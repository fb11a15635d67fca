using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP
{
    /// <summary>
    /// A fiscal operation code (CFOP) with its description.
    /// </summary>
    [KnownType(typeof(CFOPDtoNull))]
    public class CFOPDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
