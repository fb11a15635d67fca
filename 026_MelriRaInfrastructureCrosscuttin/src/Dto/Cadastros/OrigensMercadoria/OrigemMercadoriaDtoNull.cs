namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria
{
    /// <summary>
    /// No origin.
    /// </summary>
    public class OrigemMercadoriaDtoNull : OrigemMercadoriaDto
    {
    }
}
