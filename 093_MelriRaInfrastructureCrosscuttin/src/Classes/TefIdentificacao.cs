namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Identification of the company that runs the payments; Tef keeps one, reset with each
    /// SetarImpressao.
    /// </summary>
    public class TefIdentificacao
    {
    }
}
