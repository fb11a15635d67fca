namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Simples Nacional as an individual micro-entrepreneur (MEI).
    /// </summary>
    public class SimplesNacionalMei : RegimeTributario
    {
    }
}
