/*
 * Defines the lake transport mode, a TipoViaTransporte with code 3 and text "Lacustre".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Lacustre (code 3).
    /// </summary>
    public class Lacustre : TipoViaTransporte
    {
        public Lacustre() : base(3, "Lacustre")
        {
        }
    }
}
