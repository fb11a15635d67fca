namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No bank.
    /// </summary>
    public class BancoDtoNull : BancoDto
    {
    }
}
