namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros
{
    /// <summary>
    /// No system.
    /// </summary>
    public class SistemaDtoNull : SistemaDto
    {
    }
}
