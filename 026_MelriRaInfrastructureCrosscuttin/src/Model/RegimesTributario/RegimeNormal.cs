namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// The normal regime (not opting for Simples Nacional).
    /// </summary>
    public class RegimeNormal : RegimeTributario
    {
    }
}
