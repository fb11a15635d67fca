namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No instruction.
    /// </summary>
    public class InstrucaoDtoNull : InstrucaoDto
    {
    }
}
