/*
 * Defines the plain Simples Nacional tax regime, code 1.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Simples Nacional.
    /// </summary>
    public class SimplesNacional : RegimeTributario
    {
        /// <summary>
        /// Being a const, callers can use it in switch cases and attribute arguments.
        /// </summary>
        public const int CodigoRegimeTributario = 1;

        public SimplesNacional() : base(CodigoRegimeTributario, "Simples Nacional")
        {
        }
    }
}
