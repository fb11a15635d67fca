namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Simples Nacional.
    /// </summary>
    public class SimplesNacional : RegimeTributario
    {
    }
}
