/*
 * Defines the postal transport mode, a TipoViaTransporte with code 5 and text "Postal".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Postal (code 5).
    /// </summary>
    public class Postal : TipoViaTransporte
    {
        public Postal() : base(5, "Postal")
        {
        }
    }
}
