/*
 * Defines the air transport mode, a TipoViaTransporte with code 4 and text "Aérea".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Aérea (code 4).
    /// </summary>
    public class Aerea : TipoViaTransporte
    {
        public Aerea() : base(4, "Aérea")
        {
        }
    }
}
