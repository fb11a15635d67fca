namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No title kind.
    /// </summary>
    public class EspecieTituloDtoNull : EspecieTituloDto
    {
    }
}
