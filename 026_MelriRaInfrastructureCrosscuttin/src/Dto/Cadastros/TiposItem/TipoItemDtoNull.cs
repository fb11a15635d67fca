namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem
{
    /// <summary>
    /// No item kind.
    /// </summary>
    public class TipoItemDtoNull : TipoItemDto
    {
    }
}
