namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Simples Nacional as a micro or small company (ME/EPP).
    /// </summary>
    public class SimplesNacionalMe : RegimeTributario
    {
        public const int CodigoRegimeTributario = 5;

        public SimplesNacionalMe() : base(CodigoRegimeTributario, "Simples Nacional - ME/EPP")
        {
        }
    }
}
