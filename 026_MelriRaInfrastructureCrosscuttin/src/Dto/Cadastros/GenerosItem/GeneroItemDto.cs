using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem
{
    /// <summary>
    /// The genre of an item in the fiscal files (SPED COD_GEN, the NCM chapter), by its code.
    /// </summary>
    [KnownType(typeof(GeneroItemDtoNull))]
    public class GeneroItemDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
