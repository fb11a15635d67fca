/*
 * Defines the rail transport mode, a TipoViaTransporte built with code 6 and text "Ferroviária".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Ferroviária (code 6).
    /// </summary>
    public class Ferroviaria : TipoViaTransporte
    {
        public Ferroviaria() : base(6, "Ferroviária")
        {
        }
    }
}
