namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep
{
    /// <summary>
    /// The answer for a postal code that is malformed or that the lookup does not know.
    /// </summary>
    public class CepInvalido : CepInfo
    {
        public CepInvalido() : base(string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }
    }
}
