namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises
{
    /// <summary>
    /// No country.
    /// </summary>
    public class PaisDtoNull : PaisDto
    {
    }
}
