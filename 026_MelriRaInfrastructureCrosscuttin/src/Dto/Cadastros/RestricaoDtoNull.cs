namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros
{
    /// <summary>
    /// No restriction.
    /// </summary>
    public class RestricaoDtoNull : RestricaoDto
    {
    }
}
