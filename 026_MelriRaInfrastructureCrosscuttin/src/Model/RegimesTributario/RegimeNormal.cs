namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// The normal regime (not opting for Simples Nacional).
    /// </summary>
    public class RegimeNormal : RegimeTributario
    {
        public const int CodigoRegimeTributario = 3;

        public RegimeNormal() : base(CodigoRegimeTributario, "Regime normal")
        {
        }
    }
}
