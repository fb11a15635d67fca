namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros
{
    /// <summary>
    /// No situation.
    /// </summary>
    public class SituacaoDtoNull : SituacaoDto
    {
    }
}
