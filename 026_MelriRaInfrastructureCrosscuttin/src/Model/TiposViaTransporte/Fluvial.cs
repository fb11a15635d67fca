/*
 * Defines the river transport mode, a TipoViaTransporte with code 2 and text "Fluvial".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Fluvial (code 2).
    /// </summary>
    public class Fluvial : TipoViaTransporte
    {
        public Fluvial() : base(2, "Fluvial")
        {
        }
    }
}
