namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    /// <summary>
    /// No CST.
    /// </summary>
    public class CSTPISCOFINSDtoNull : CSTPISCOFINSDto
    {
    }
}
