namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel
{
    /// <summary>
    /// No origin.
    /// </summary>
    public class UfCombustivelDtoNull : UfCombustivelDto
    {
    }
}
