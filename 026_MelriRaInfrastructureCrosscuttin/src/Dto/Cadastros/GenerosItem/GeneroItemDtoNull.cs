namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem
{
    /// <summary>
    /// No genre.
    /// </summary>
    public class GeneroItemDtoNull : GeneroItemDto
    {
    }
}
