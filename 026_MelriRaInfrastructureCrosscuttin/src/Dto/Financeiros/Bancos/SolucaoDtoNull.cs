namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No solution.
    /// </summary>
    public class SolucaoDtoNull : SolucaoDto
    {
    }
}
