namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs
{
    /// <summary>
    /// No state.
    /// </summary>
    public class UFDtoNull : UFDto
    {
    }
}
