namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    /// <summary>
    /// No agency: an account that is not at a bank.
    /// </summary>
    public class AgenciaDtoNull : AgenciaDto
    {
    }
}
