namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Simples Nacional as an individual micro-entrepreneur (MEI).
    /// </summary>
    public class SimplesNacionalMei : RegimeTributario
    {
        public const int CodigoRegimeTributario = 4;

        public SimplesNacionalMei() : base(CodigoRegimeTributario, "Simples Nacional - MEI")
        {
        }
    }
}
