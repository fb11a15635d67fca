/*
 * Defines the courier transport mode, a TipoViaTransporte with code 11 and text "Courier".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Courier (code 11).
    /// </summary>
    public class Courier : TipoViaTransporte
    {
        public Courier() : base(11, "Courier")
        {
        }
    }
}
