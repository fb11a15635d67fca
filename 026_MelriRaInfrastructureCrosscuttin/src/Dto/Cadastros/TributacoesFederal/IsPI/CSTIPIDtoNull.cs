namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI
{
    /// <summary>
    /// No CST.
    /// </summary>
    public class CSTIPIDtoNull : CSTIPIDto
    {
    }
}
