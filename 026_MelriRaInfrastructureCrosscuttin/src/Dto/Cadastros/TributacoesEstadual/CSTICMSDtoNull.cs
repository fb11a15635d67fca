namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual
{
    /// <summary>
    /// No CST.
    /// </summary>
    public class CSTICMSDtoNull : CSTICMSDto
    {
    }
}
