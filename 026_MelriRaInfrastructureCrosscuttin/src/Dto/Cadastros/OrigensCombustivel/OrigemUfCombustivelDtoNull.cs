namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel
{
    /// <summary>
    /// No fuel origins.
    /// </summary>
    public class OrigemUfCombustivelDtoNull : OrigemUfCombustivelDto
    {
    }
}
