/*
 * Defines the hand-carried transport mode, a TipoViaTransporte with code 12 and text "Handcarry".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Handcarry (code 12).
    /// </summary>
    public class Handcarry : TipoViaTransporte
    {
        public Handcarry() : base(12, "Handcarry")
        {
        }
    }
}
