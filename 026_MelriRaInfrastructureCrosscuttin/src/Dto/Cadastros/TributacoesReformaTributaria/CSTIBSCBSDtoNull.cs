namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// No CST.
    /// </summary>
    public class CSTIBSCBSDtoNull : CSTIBSCBSDto
    {
    }
}
