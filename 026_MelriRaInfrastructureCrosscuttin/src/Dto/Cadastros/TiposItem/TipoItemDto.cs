using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem
{
    /// <summary>
    /// The kind of an item in the fiscal files (SPED TIPO_ITEM: goods for resale, raw material,
    /// ...), by its code.
    /// </summary>
    [KnownType(typeof(TipoItemDtoNull))]
    public class TipoItemDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
